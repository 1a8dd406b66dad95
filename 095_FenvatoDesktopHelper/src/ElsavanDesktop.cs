/*
 * Finds a host application's main window by title, then its MDIClient child, and reparents other
 * windows into that MDI area so they show inside the host. Each lookup enumerates the windows
 * again, and each lookup returns 0 when nothing matches, so embedding while the host is missing
 * passes 0 as the new parent. Embedding a WinForms form also starts a 500 ms timer that keeps
 * re-showing the last embedded form until AlwaysOnTop is set to false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Fenvato.DesktopHelper
{
	public class ElsavanDesktop : Component{
		static public Form callingForm;
		private System.ComponentModel.IContainer components;
		private Timer timer1;
    
		public ElsavanDesktop(){
			InitializeComponent();
		}

		public ElsavanDesktop(IContainer container){
			container.Add(this);
			InitializeComponent();
		}

		private static ElsavanDesktop instance;

		/// <summary>
		/// The desktop helper the program shares.
		/// </summary>
		public static ElsavanDesktop Instance{
			// Created on first read with the parameterless constructor, so the shared instance
			// belongs to no container.
			get { return instance ?? (instance = new ElsavanDesktop()); }
		}

		public int GetMainHandle(){
			Windows windows = new Windows();            
			foreach (WindowInfo window in windows.Collection){	            
				// IndexOf(...) == 0 means the title starts with either text, so a window titled
				// "Viewpoint 2" matches; the first match in enumeration order wins.
				if (window.Title.IndexOf("Elsavan Desktop") == 0  || window.Title.IndexOf("Viewpoint") == 0){		                
					return window.Handle;	            
				}	        
			}	        
			return 0;		
		}
    
		public int GetMdiAreaHandle(){
			int mainHandle = this.GetMainHandle();	                
			ChildWindows childWindows = new ChildWindows(mainHandle);	        
			foreach (WindowInfo window in childWindows.Collection){	            
				// The class name must start with MDIClient; the first such child of the main
				// window is returned.
				if (window.ClassName.IndexOf("MDIClient") == 0){	                
					return window.Handle;	            
				}	        
			}	        
			return 0;		
		}
    
		public System.Windows.Forms.IWin32Window GetMdiAreaWindow(){
			int mdiAreaHandle = this.GetMdiAreaHandle();	        
			// A failed lookup still yields a wrapper, around a zero handle.
			IntPtr parentHwnd = new IntPtr(mdiAreaHandle);	        		        
			return new Win32Window(parentHwnd);		
		}


		public int GetMdiChildWindowHandle(string windowTitle){
			int mdiAreaHandle = this.GetMdiAreaHandle();	                
			ChildWindows childWindows = new ChildWindows(mdiAreaHandle);	        
			foreach (WindowInfo window in childWindows.Collection){	            
				// Exact, case-sensitive title comparison among the MDI area's children.
				if (window.Title == windowTitle){
					return window.Handle;	                
				}            
			}        
			return 0;		
		}
    
		public void EmbedInElsavanDesktop(int handleChildWindow){	        
			int mdiAreaHandle = this.GetMdiAreaHandle();	        
			Win32API.SetParent(handleChildWindow, mdiAreaHandle);		
		}

		public void EmbedInElsavanDesktop(int handleChildWindow, System.Windows.Window childWindow){            
			int mdiAreaHandle = this.GetMdiAreaHandle();
			Win32API.SetParent(handleChildWindow, mdiAreaHandle);
			// set MDI area window as owner
			WindowInteropHelper owner = new WindowInteropHelper(childWindow);
			// Besides the Win32 reparenting, the WPF window's owner is set to the same MDI area
			// handle.
			owner.Owner = (IntPtr)mdiAreaHandle;
		}
    
		public void EmbedInElsavanDesktop(System.Windows.Forms.Form childForm){	        
			EmbedInElsavanDesktop((int)childForm.Handle);                        
			// callingForm is static, so only the most recently embedded form is kept visible,
			// shared across every ElsavanDesktop instance.
			callingForm = childForm;
			// Starts the 500 ms re-show loop for the form just stored.
			timer1.Enabled = true;		
		}

		public Boolean AlwaysOnTop{
			set
			{
				// Only toggles the timer; enabling it before any form is embedded shows nothing,
				// since the tick checks callingForm for null.
				this.timer1.Enabled = value;
			}
		}

		private void timer1_Tick(object sender, EventArgs e){
            // Disposed or disposing forms are skipped, because setting Visible on a disposed form
            // throws.
            if (callingForm != null && !callingForm.Disposing && !callingForm.IsDisposed)
            {
				callingForm.Visible = true;
			}                    
		}

		protected override void Dispose(bool disposing){
			// Disposing the container also disposes timer1, which was created inside it.
			if(disposing && (components != null)){
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
    
		private void InitializeComponent(){
			this.components = new System.ComponentModel.Container();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			//
			// timer1
			//
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
		}
	}
}
