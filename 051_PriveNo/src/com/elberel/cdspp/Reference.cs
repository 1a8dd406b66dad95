namespace PriveNo.com.elberel.cdspp {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void GetAllWorkstationDevicesExCompletedEventHandler(object sender, GetAllWorkstationDevicesExCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void GetPoolInformationCompletedEventHandler(object sender, GetPoolInformationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.6.81.0")]
    public delegate void UpdateHPMInfoCompletedEventHandler(object sender, UpdateHPMInfoCompletedEventArgs e);
}
