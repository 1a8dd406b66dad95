/*
 * Dependency kinds used in tracking, covering SDK, HTTP and REST calls, backend and Azure
 * services, UI and IO.
 */
namespace Fenvato.Core.Tracking
{
    public enum TrackingDependencyTypes
    {
        SmartpointSdk, 
        SmartpointGws, 
        Hads, 
        Hcp, 
        Azure, 
        Advertisement, 
        Bing,
        Google,
        GUI,
        BackendService,
        HTTPData,
        RestApi,
        Http,
        HttpAsync,
        UI,
        SmartpointSDKCall,
        IO,
        Smartpoint,
        HttpGet
    }
}
