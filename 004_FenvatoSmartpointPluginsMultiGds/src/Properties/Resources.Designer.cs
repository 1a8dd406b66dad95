// The plug-in's strings (Resources.resx beside it), in the form the resource designer writes.
namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AGENT_ALERT_PASSWORD_CHANGED {
            get {
                return ResourceManager.GetString("AGENT_ALERT_PASSWORD_CHANGED", resourceCulture);
            }
        }

        internal static string CHANGED_PASSWORD_SUCCESSFUL {
            get {
                return ResourceManager.GetString("CHANGED_PASSWORD_SUCCESSFUL", resourceCulture);
            }
        }

        internal static string CHANGEPASSWORD_SELECT_OPTION {
            get {
                return ResourceManager.GetString("CHANGEPASSWORD_SELECT_OPTION", resourceCulture);
            }
        }

        internal static string CHANGE_PASSWORD {
            get {
                return ResourceManager.GetString("CHANGE_PASSWORD", resourceCulture);
            }
        }

        internal static string DAYS_LEFT_BEFORE_PASSWORD_EXPIRATION_DATE {
            get {
                return ResourceManager.GetString("DAYS_LEFT_BEFORE_PASSWORD_EXPIRATION_DATE", resourceCulture);
            }
        }

        internal static string EMAILADDRESS_INVALIDFORMAT {
            get {
                return ResourceManager.GetString("EMAILADDRESS_INVALIDFORMAT", resourceCulture);
            }
        }

        internal static string ENTERED_PASSWORDS_DONT_MATCH {
            get {
                return ResourceManager.GetString("ENTERED_PASSWORDS_DONT_MATCH", resourceCulture);
            }
        }

        internal static string ENTERED_PASSWORDS_DONT_MATCH_NEW {
            get {
                return ResourceManager.GetString("ENTERED_PASSWORDS_DONT_MATCH_NEW", resourceCulture);
            }
        }

        internal static string ENTERED_PASSWORDS_REUSE {
            get {
                return ResourceManager.GetString("ENTERED_PASSWORDS_REUSE", resourceCulture);
            }
        }

        internal static string ERROR_CHANGEPASSWORD_TRANSACTION {
            get {
                return ResourceManager.GetString("ERROR_CHANGEPASSWORD_TRANSACTION", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_KEYWORD {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_KEYWORD", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_KEYWORD_NEW {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_KEYWORD_NEW", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_PASSWORD {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_PASSWORD", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_PASSWORD_GDS {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_PASSWORD_GDS", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_PASSWORD_GDS_NEW {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_PASSWORD_GDS_NEW", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_PCC {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_PCC", resourceCulture);
            }
        }

        internal static string ERROR_FORMAT_SIGNON {
            get {
                return ResourceManager.GetString("ERROR_FORMAT_SIGNON", resourceCulture);
            }
        }

        internal static string ERR_TRANSACTIONERRORCODE {
            get {
                return ResourceManager.GetString("ERR_TRANSACTIONERRORCODE", resourceCulture);
            }
        }

        internal static string ERR_UNEXPECTED_RESPONSE {
            get {
                return ResourceManager.GetString("ERR_UNEXPECTED_RESPONSE", resourceCulture);
            }
        }

        internal static string EVENT_AFFECTEDGDS {
            get {
                return ResourceManager.GetString("EVENT_AFFECTEDGDS", resourceCulture);
            }
        }

        internal static string EVENT_AUTODISPLAYSIGNONDIALOG {
            get {
                return ResourceManager.GetString("EVENT_AUTODISPLAYSIGNONDIALOG", resourceCulture);
            }
        }

        internal static string EVENT_LOGINDID {
            get {
                return ResourceManager.GetString("EVENT_LOGINDID", resourceCulture);
            }
        }

        internal static string EVENT_PSEUDOCITYCODE {
            get {
                return ResourceManager.GetString("EVENT_PSEUDOCITYCODE", resourceCulture);
            }
        }

        internal static string EXCEPTION_PASSWORD_NOT_UPDATED {
            get {
                return ResourceManager.GetString("EXCEPTION_PASSWORD_NOT_UPDATED", resourceCulture);
            }
        }

        internal static string EXCEPTION_SELECT_CONNECTION_PARAMEMPTY {
            get {
                return ResourceManager.GetString("EXCEPTION_SELECT_CONNECTION_PARAMEMPTY", resourceCulture);
            }
        }

        internal static string EXCEPTION_SELECT_CONNECTION_PARAMNULL {
            get {
                return ResourceManager.GetString("EXCEPTION_SELECT_CONNECTION_PARAMNULL", resourceCulture);
            }
        }

        internal static string EXCEPTION_SIGN_ON_EXPIRED_ALL {
            get {
                return ResourceManager.GetString("EXCEPTION_SIGN_ON_EXPIRED_ALL", resourceCulture);
            }
        }

        internal static string EXCEPTION_SIGN_ON_INCORRECT {
            get {
                return ResourceManager.GetString("EXCEPTION_SIGN_ON_INCORRECT", resourceCulture);
            }
        }

        internal static string EXCEPTION_SIGN_ON_NOTUSERSIGNON {
            get {
                return ResourceManager.GetString("EXCEPTION_SIGN_ON_NOTUSERSIGNON", resourceCulture);
            }
        }

        internal static string EXCEPTION_SIGN_ON_NOTUSERSIGNONINSIGNOFF {
            get {
                return ResourceManager.GetString("EXCEPTION_SIGN_ON_NOTUSERSIGNONINSIGNOFF", resourceCulture);
            }
        }

        internal static string EXCEPTION_SIGN_ON_TRANSACTIONINPROGRESS {
            get {
                return ResourceManager.GetString("EXCEPTION_SIGN_ON_TRANSACTIONINPROGRESS", resourceCulture);
            }
        }

        internal static string FINALIZE_OR_IGNORE_PENDING_CHANGES {
            get {
                return ResourceManager.GetString("FINALIZE_OR_IGNORE_PENDING_CHANGES", resourceCulture);
            }
        }

        internal static string HEADER_SIGNON_CHANGE_PASS {
            get {
                return ResourceManager.GetString("HEADER_SIGNON_CHANGE_PASS", resourceCulture);
            }
        }

        internal static string HEADER_SIGNON_EMAILADDRESS {
            get {
                return ResourceManager.GetString("HEADER_SIGNON_EMAILADDRESS", resourceCulture);
            }
        }

        internal static string IO_ERROR {
            get {
                return ResourceManager.GetString("IO_ERROR", resourceCulture);
            }
        }

        internal static string IO_ERROR_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("IO_ERROR_ACCESS_DENIED", resourceCulture);
            }
        }

        internal static string IO_ERROR_ACCESS_DENIED_CONNECTION_HANDLER {
            get {
                return ResourceManager.GetString("IO_ERROR_ACCESS_DENIED_CONNECTION_HANDLER", resourceCulture);
            }
        }

        internal static string IO_OPERATION_ACCESS_DENIED {
            get {
                return ResourceManager.GetString("IO_OPERATION_ACCESS_DENIED", resourceCulture);
            }
        }

        internal static string PASSWORD_EXPIRATION {
            get {
                return ResourceManager.GetString("PASSWORD_EXPIRATION", resourceCulture);
            }
        }

        internal static string REQUIRED_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("REQUIRED_ERROR_MESSAGE", resourceCulture);
            }
        }

        internal static string SIGNON_NEWPASSWORD {
            get {
                return ResourceManager.GetString("SIGNON_NEWPASSWORD", resourceCulture);
            }
        }

        internal static string SIGN_ON {
            get {
                return ResourceManager.GetString("SIGN_ON", resourceCulture);
            }
        }

        internal static string TRACING_CHANGED_PASSWORD {
            get {
                return ResourceManager.GetString("TRACING_CHANGED_PASSWORD", resourceCulture);
            }
        }

        internal static string TRACING_ENDS_IDLEMODE {
            get {
                return ResourceManager.GetString("TRACING_ENDS_IDLEMODE", resourceCulture);
            }
        }

        internal static string TRACING_END_KEEPALIVE {
            get {
                return ResourceManager.GetString("TRACING_END_KEEPALIVE", resourceCulture);
            }
        }

        internal static string TRACING_INITIALIZED {
            get {
                return ResourceManager.GetString("TRACING_INITIALIZED", resourceCulture);
            }
        }

        internal static string TRACING_NOTACTIVE_KEEPALIVE {
            get {
                return ResourceManager.GetString("TRACING_NOTACTIVE_KEEPALIVE", resourceCulture);
            }
        }

        internal static string TRACING_SIGN_ON {
            get {
                return ResourceManager.GetString("TRACING_SIGN_ON", resourceCulture);
            }
        }

        internal static string TRACING_STARTS_IDLEMODE {
            get {
                return ResourceManager.GetString("TRACING_STARTS_IDLEMODE", resourceCulture);
            }
        }

        internal static string TRACING_START_KEEPALIVE {
            get {
                return ResourceManager.GetString("TRACING_START_KEEPALIVE", resourceCulture);
            }
        }

        internal static string TRACING_SYNCHRONIZED_SIGN_OFF {
            get {
                return ResourceManager.GetString("TRACING_SYNCHRONIZED_SIGN_OFF", resourceCulture);
            }
        }

        internal static string TRACING_SYNCHRONIZED_SIGN_ON {
            get {
                return ResourceManager.GetString("TRACING_SYNCHRONIZED_SIGN_ON", resourceCulture);
            }
        }

        internal static string TRACING_TRANSACTIONINPROGRESS_CHANGEPASSWORD {
            get {
                return ResourceManager.GetString("TRACING_TRANSACTIONINPROGRESS_CHANGEPASSWORD", resourceCulture);
            }
        }

        internal static string TRACING_TRANSACTIONINPROGRESS_KEEPALIVE {
            get {
                return ResourceManager.GetString("TRACING_TRANSACTIONINPROGRESS_KEEPALIVE", resourceCulture);
            }
        }

        internal static string USER_IS_LOCKED_IN_HOST {
            get {
                return ResourceManager.GetString("USER_IS_LOCKED_IN_HOST", resourceCulture);
            }
        }

        internal static string VALIDATION_CHANGE_PASS_NOT_ALLOWED {
            get {
                return ResourceManager.GetString("VALIDATION_CHANGE_PASS_NOT_ALLOWED", resourceCulture);
            }
        }

        internal static string VALIDATION_PASS_CHANGE_MORE {
            get {
                return ResourceManager.GetString("VALIDATION_PASS_CHANGE_MORE", resourceCulture);
            }
        }

        internal static string VALIDATION_PASS_HAS_BEEN_RESET {
            get {
                return ResourceManager.GetString("VALIDATION_PASS_HAS_BEEN_RESET", resourceCulture);
            }
        }

        internal static string VALIDATION_PASS_NEWKEYWORDREQUIRED {
            get {
                return ResourceManager.GetString("VALIDATION_PASS_NEWKEYWORDREQUIRED", resourceCulture);
            }
        }

        internal static string VALIDATION_PASS_PREVIOUS_PASS {
            get {
                return ResourceManager.GetString("VALIDATION_PASS_PREVIOUS_PASS", resourceCulture);
            }
        }

        internal static string VALIDATION_PASS_RESTRICTED_WORD {
            get {
                return ResourceManager.GetString("VALIDATION_PASS_RESTRICTED_WORD", resourceCulture);
            }
        }

        internal static string WARNING_CHANGEPASSWORD {
            get {
                return ResourceManager.GetString("WARNING_CHANGEPASSWORD", resourceCulture);
            }
        }

        internal static string WARNING_NOACTIVECONNECTIONS {
            get {
                return ResourceManager.GetString("WARNING_NOACTIVECONNECTIONS", resourceCulture);
            }
        }

        internal static string WATERMARK_OPTIONAL {
            get {
                return ResourceManager.GetString("WATERMARK_OPTIONAL", resourceCulture);
            }
        }
    }
}
