/*
 * Holds one parsed work-area line from the B$ display; CrtWorkAreaDisplay fills its fields in
 * column order and stops at the line's end, so fields past that point stay null.
 */
namespace Fenvato.TravelData.Factory
{
    public sealed class WorkAreaInformation
    {
        public string Name { get; internal set; }
        public bool AreaActive { get; internal set; }
        /// <summary>
        /// Always set opposite to AreaActive, which is true only when the status column reads ACT.
        /// </summary>
        public bool AreaSuspended { get; internal set; }
        public string ActivityDescription { get; internal set; }
        public string ManagerDisplayNumber { get; internal set; }
        public string Queue { get; internal set; }
        public string Category { get; internal set; }
        public string AgentId { get; internal set; }
        public string DutyCode { get; internal set; }
        public string Sort { get; internal set; }
        public string EmulationSid { get; internal set; }
        public bool IsEmulating { get; internal set; }
        public string Net { get; internal set; }
        public bool HasPnrData { get; internal set; }
        internal WorkAreaInformation() { }
    }
}
