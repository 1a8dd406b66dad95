/*
 * Stores one quick command's settings as a bindable view model. These cover what to run (script,
 * method name, parameters, connection, URL or path), how it is reached (keyword, shortcut, menu
 * item, favourite menu, category) and how browser-based commands open. Each setter stores the
 * value and then calls OnPropertyChanged with the property's name, without checking for equality,
 * so bindings refresh even when the value is unchanged. The one rule linking properties is in
 * OpenInModalBrowser, which drives UseExtBrowserEnabled. Callback is the only settable member that
 * raises no notification.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Fenvato.MvvmHelper.ViewModels;

namespace Fenvato.Smartpoint.Common
{
    public class QuickCommand : SimpleViewModelBase
    {
        /// <summary>
        /// In the backing fields, the two Enabled flags start true so both browser options begin
        /// available. Every other flag starts false.
        /// </summary>
        private string script;
        private string shortCut;
        private MenuItem quickCommandMenuItem; 
        private string keyword;
        private string name;
        private int favoriteMenu;
        private string category;
        private string regExp;
        private string type;
        private string connection;
        private string methodName;
        private string parameters;
        private bool useExternalBrowser = false;
        private bool openInModalBrowser = false;
        private string fullPath;
        private string url;
        private bool refreshViewpointPnrBefore;
        private bool refreshPnrViewerAfter;
        private bool hasMenuItem = false;
        private bool isEnabled;
        private Dictionary<string, string> httpHeaders;
        private bool openInModEnabled = true;
        private bool useExtBrowserEnabled = true;
        private bool useChromeBrowser = false;

        /// <summary>
        /// The string passed to OnPropertyChanged must match the property name exactly, so renaming
        /// any property here also means updating its literal.
        /// </summary>
        public string Script
        {
            get { return script; }
            set
            {
                script = value;
                OnPropertyChanged("Script");
            }
        }

        /// <summary>
        /// The stored MenuItem is a WPF control, so reading or changing its own properties is
        /// limited to the dispatcher thread that created it.
        /// </summary>
        public MenuItem QuickCommandMenuItem
        {
            get { return quickCommandMenuItem; }
            set
            {
                quickCommandMenuItem = value;
                OnPropertyChanged("QuickCommandMenuItem");
            }
        }

        public string Keyword
        {
            get { return keyword; }
            set
            {
                keyword = value;
                OnPropertyChanged("Keyword");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Every instance returns the same fixed text, which never changes, so no notification is
        /// raised for it.
        /// </summary>
        public override string DisplayName
        {
            get { return "Quick command: "; }
        }

        public int FavoriteMenu
        {
            get { return favoriteMenu; }
            set
            {
                favoriteMenu = value;
                OnPropertyChanged("FavoriteMenu");
            }
        }

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                OnPropertyChanged("Category");
            }
        }

        public string RegExp
        {
            get { return regExp; }
            set
            {
                regExp = value;
                OnPropertyChanged("RegExp");
            }
        }

        public string Type
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("Type");
            }
        }

        public string Connection
        {
            get { return connection; }
            set
            {
                connection = value;
                OnPropertyChanged("Connection");
            }
        }

        public string MethodName
        {
            get { return methodName; }
            set
            {
                methodName = value;
                OnPropertyChanged("MethodName");
            }
        }

        public string Parameters
        {
            get { return parameters; }
            set
            {
                parameters = value;
                OnPropertyChanged("Parameters");
            }
        }

        public bool UseExternalBrowser
        {
            get { return useExternalBrowser; }
            set
            {
                useExternalBrowser = value;
                OnPropertyChanged("UseExternalBrowser");
            }
        }

        public bool UseExtBrowserEnabled
        {
            get { return useExtBrowserEnabled; }
            set
            {
                useExtBrowserEnabled = value;
                OnPropertyChanged("UseExtBrowserEnabled");
            }
        }

        /// <summary>
        /// Setting this also sets UseExtBrowserEnabled to the opposite value, which raises a second
        /// notification after this one. UseExternalBrowser itself is left as it was, so a true
        /// value there stays true when modal mode is turned on.
        /// </summary>
        public bool OpenInModalBrowser
        {
            get { return openInModalBrowser; }
            set
            {
                openInModalBrowser = value;
                OnPropertyChanged("OpenInModalBrowser");

                UseExtBrowserEnabled = !openInModalBrowser;
            }
        }

        /// <summary>
        /// Nothing in this class changes this flag, and unlike UseExtBrowserEnabled it is not tied
        /// to OpenInModalBrowser.
        /// </summary>
        public bool OpenInModEnabled
        {
            get { return openInModEnabled; }
            set
            {
                openInModEnabled = value;
                OnPropertyChanged("OpenInModEnabled");
            }
        }

        public bool UseChromeBrowser
        {
            get { return useChromeBrowser; }
            set
            {
                useChromeBrowser = value;
                OnPropertyChanged("UseChromeBrowser");
            }
        }

        public string FullPath
        {
            get { return fullPath; }
            set
            {
                fullPath = value;
                OnPropertyChanged("FullPath");
            }
        }

        public string Url
        {
            get { return url; }
            set
            {
                url = value;
                OnPropertyChanged("Url");
            }
        }

        public bool RefreshViewpointPnrBefore
        {
            get { return refreshViewpointPnrBefore; }
            set
            {
                refreshViewpointPnrBefore = value;
                OnPropertyChanged("RefreshViewpointPnrBefore");
            }
        }

        public bool RefreshPnrViewerAfter
        {
            get { return refreshPnrViewerAfter; }
            set
            {
                refreshPnrViewerAfter = value;
                OnPropertyChanged("RefreshPnrViewerAfter");
            }
        }

        public bool HasMenuItem
        {
            get { return hasMenuItem; }
            set
            {
                hasMenuItem = value;
                OnPropertyChanged("HasMenuItem");
            }
        }

        public string ShortCut
        {
            get { return shortCut; }
            set
            {
                shortCut = value;
                OnPropertyChanged("ShortCut");
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }

        }

        /// <summary>
        /// A notification fires only when a new dictionary is assigned. Adding or removing headers
        /// in the existing dictionary raises nothing.
        /// </summary>
        public Dictionary<string, string> HttpHeaders
        {
            get { return httpHeaders; }
            set
            {
                httpHeaders = value;
                OnPropertyChanged("HttpHeaders");
                
            }
        }

        /// <summary>
        /// This is a plain auto-property, so assigning a new delegate raises no change
        /// notification.
        /// </summary>
        public Action Callback
        {
            get;
            set;
        }
    }
}
