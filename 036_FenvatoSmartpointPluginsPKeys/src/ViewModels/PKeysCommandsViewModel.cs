using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.PKeys.Models;
using Fenvato.Smartpoint.Plugins.PKeys.Properties;
using System.Xml.Linq;
using System.IO;
using System.Reflection;

namespace Fenvato.Smartpoint.Plugins.PKeys.ViewModels
{
    /// <summary>
    /// Lists the command tags an agent can insert into a key assignment; the list is fixed at
    /// construction for the GDS connected at that moment.
    /// </summary>
    public class PKeysCommandsViewModel : ViewModelBase
    {
        #region Variables

        private const string AVAILABLECOMMANDSFORPKEYS = "AvailableCommandsForPKeys.xml";
        private const string AVAILABLECOMMANDSFORPKEYS1J = "AvailableCommandsForPKeys1J.xml";

        private List<KeyCommandPair> _commandCollection;
        private int _selectedKeyIndex;
        private RelayCommand _okCommand;
        private string _selectedCommandText;
        #endregion

        #region Constructors

        public PKeysCommandsViewModel()
        {
            this.ReadAvailableCommandsTagsFromXML();
            // -1 means nothing picked yet; OKCommand indexes CommandCollection with this value, so
            // the view must set a valid index before OK runs.
            _selectedKeyIndex = -1;
        }

        #endregion

        #region Properties

        #region Control Properties

        /// <summary>
        /// Control ID
        /// </summary>
        public string ControlID
        {
            get { return "32E806B9-6E71-4365-B9A8-1E2FEAE29592"; }
        }

        #endregion

        #region Data Properties

        public List<KeyCommandPair> CommandCollection
        {
            get { return _commandCollection; }
        }

        public int SelectedKeyIndex
        {
            get { return _selectedKeyIndex; }

            set { _selectedKeyIndex = value; }
        }

        public RelayCommand OKCommand
        {
            get
            {
                return _okCommand ?? (_okCommand = new RelayCommand(this.ExecuteOKCommand));
            }
        }

        public string SelectedCommandText
        {
            get { return _selectedCommandText; }
        }

        #endregion

        #endregion

        #region Relay Command Calls

        #region OKCommand Data

        /// <summary>
        /// Method called to execute OKCommand
        /// </summary>
        /// <param name="o">param</param>
        private void ExecuteOKCommand(object o)
        {
            // Activity instrument
            CoreHelper.Instance.Instrumentation.GetCounter(new Guid("80845EEC-8450-4D6B-97C1-500E670D2899"), "PKeys Commands Instrumentation", this.ControlID).Increment();
            
            // SelectedCommandText stays null unless OK runs, which tells the caller the dialog was
            // closed without a choice.
            _selectedCommandText = CommandCollection[this.SelectedKeyIndex].Command;
            
            ApplicationCommands.Close.Execute(null, null);
        }

        #endregion

        #endregion

        #region public/protected methods

        /// <summary>
        /// Read the available commands with the related tags used by the PKeyboard
        /// </summary>
        public void ReadAvailableCommandsTagsFromXML()
        {
            //PCC or AIRX?
            string gds = String.Empty;
            // Any GDS other than Focalpoint or Garrino leaves gds empty, so only entries without
            // attributes pass the filter below.
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Elsavan)
            {
                gds = "PCC";
            }
            else if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino)
            {
                gds = "AIRX";
            }

            XDocument doc;
            //get the executing assembly XML file with all the available commands and their PKeyboard tags
            if (UIHelper.Instance.CurrentTEControl.Gds == Gds.Garrino)
            {
                // Garrino reads a separate file next to the plug-in assembly; a missing file throws
                // out of the constructor.
                doc = XDocument.Load(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
            PKeysCommandsViewModel.AVAILABLECOMMANDSFORPKEYS1J));
            }
            else
            {
                // Every GDS other than Garrino shares this file.
                doc = XDocument.Load(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
            PKeysCommandsViewModel.AVAILABLECOMMANDSFORPKEYS));
            }

            //filter based on GDS
            // Check for attribute to determine which GDS this command pertains to
            // No attribute (legacy) applies to every GDS
            this._commandCollection = doc.Descendants("AvailablePKeysCommand")
                .Where(x => x.HasAttributes ? x.Attribute("GDS").Value.Equals(gds) : true)
                .Select(command => new KeyCommandPair
                {
                    Key = command.Element("Tag").Value,
                    Command = (gds.Equals("AIRX") &&
                               (UIHelper.Instance.GetKeyboardMapping(UIHelper.Instance.CurrentTEControl).Name == "French Azerty") &&
                               command.Element("Tag").Value.Equals("^")) ? 
                                "^" :
                                command.Element("CommandTag").Value
                })
            .ToList();
        }

        #endregion
    }
}
