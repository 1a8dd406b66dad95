/*
 * Presents alert messages through the AgentAlertsHelper singleton, converting each
 * SmartAlertMessage to an AgentAlertMessage and back at the boundary. Push, clear, has-messages
 * and remove calls are forwarded to that helper. The getter of MessagesCollection rebuilds a new
 * collection from the agent messages on every read, so edits to the returned collection do not
 * reach the agent helper. The setter both keeps its own copy and replaces the agent collection,
 * and IsValidMessage checks for duplicates against that kept copy.
 */
#region

using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Properties;
using Settings = Fenvato.Smartpoint.Properties.Settings;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;

#endregion

namespace Fenvato.Smartpoint.Helpers.SmartAlerts
{
    [System.Obsolete]
    public class SmartAlertsHelper
    {
        private SmartAlertsHelper() { }
        
        [System.Obsolete]
        public static SmartAlertsHelper Instance
        {
            get { return smartAlertsHelper; }
        }

        /// <summary>
        /// Created once when the type is initialized; because the constructor is private, Instance
        /// always returns this object.
        /// </summary>
        private static readonly SmartAlertsHelper smartAlertsHelper = new SmartAlertsHelper();
        
        private ObservableCollection<SmartAlertMessage> messagesCollection = new ObservableCollection<SmartAlertMessage>();

        [System.Obsolete]
        public ObservableCollection<SmartAlertMessage> MessagesCollection
        {
            get
            {
                // ToList takes a snapshot of the agent collection before each message is wrapped
                // in a new SmartAlertMessage.
                var extMessContext = AgentAlertsHelper.Instance.MessagesCollection.ToList()
                    .Select((m) => new SmartAlertMessage(m)).ToList();
                return new ObservableCollection<SmartAlertMessage>(extMessContext);
            }
            set
            {
                messagesCollection = value;
                // Replaces the agent helper's whole collection with converted copies instead of
                // merging them.
                AgentAlertsHelper.Instance.MessagesCollection = new ObservableCollection<AgentAlertMessage>(
                    messagesCollection.Select((m) => new AgentAlertMessage(m)));
            }
        }

        [System.Obsolete]
        public void PushMessage(IMessage message, bool clearMessagesBefore, bool showPopup = false)
        {
            AgentAlertsHelper.Instance.PushMessage(message, clearMessagesBefore, showPopup);
        }

        [System.Obsolete]
        public void PushMessage(List<IMessage> messages, bool clearMessagesBefore)
        {            
            // This overload always passes showPopup as false.
            AgentAlertsHelper.Instance.PushMessage(messages, clearMessagesBefore, false);
        }

        [System.Obsolete("Deprecated, Use AgentAlertsHelper.Instance.PushMessage")]
        public void PushMessage(List<IMessage> messages, bool clearMessagesBefore, bool showPopup)
        {
            AgentAlertsHelper.Instance.PushMessage(messages, clearMessagesBefore, showPopup);
        }

        [System.Obsolete]
        public void ClearMessages()
        {
            AgentAlertsHelper.Instance.ClearMessages();
        }
        
        [System.Obsolete]
        public bool HasMessages()
        {
            return AgentAlertsHelper.Instance.HasMessages();
        }

        /// <summary>
        /// Checks if a message is valid for adding or not.
        /// </summary>
        private bool IsValidMessage(SmartAlertMessage message)
        {
            var messagesWithMatchingUId = messagesCollection.Where((m) => m.IsEqual(message)).ToList();
            // A message counts as a repeat only if an equal message is already stored and at least
            // one of those matches lies inside the TimeWindow setting.
            var isRepeat = (messagesWithMatchingUId.Any()) && messagesWithMatchingUId.Any((m) => m.IsIntoTimeWindow(Settings.Default.TimeWindow));
            return !isRepeat;
        }

        [System.Obsolete]
        public void RemoveMessage(SmartAlertMessage message)
        {
            var msgToRemove = new AgentAlertMessage(message);
            AgentAlertsHelper.Instance.DeleteMessageFromList(msgToRemove);
        }

        [System.Obsolete]
        public void ResetButtons()
        {
        }
    }
}
