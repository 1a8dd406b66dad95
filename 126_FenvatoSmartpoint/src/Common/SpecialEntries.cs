/*
 * Handles special-entry command strings. Process tests the text against a long run of prefix
 * checks and one exact-match switch on the upper-cased text. It either acts at once (pushing agent
 * or smart alerts, opening sell windows, printing status to the terminal) or picks an
 * ISpecialEntry that is executed at the end. Later checks can replace an entry chosen by earlier
 * ones, so the order of the blocks decides which handler wins. Two private helpers print loaded
 * versions to the current terminal control. The settings helpers build inline WPF editors for
 * settings and write each edit back through UpdateProperties, which saves the settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using Fenvato.HostAccess;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Common.CustomSpecialEntries;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.SmartAlerts;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.SharedServices.Common;

namespace Fenvato.Smartpoint.Common
{
	/// <summary>
	/// Provides methods to handle Special Entries
	/// </summary>
	internal static class SpecialEntries
	{
		/// <summary>
		/// Processes the special entry
		/// </summary>
		/// <param name="format">The format</param>
		/// <param name="teControl">The teControl</param>
		/// <returns><c>true</c> if the special entry could be processed, <c>false</c> otherwise.</returns>
		internal static bool Process(string format, TEControl teControl)
		{
			//Check if there is any custom special entry to process.
			if (format == null) throw new ArgumentNullException("format");

			// Stays null until a branch picks a handler. Later assignments overwrite earlier ones,
			// and a null value at the end makes the method return false.
			ISpecialEntry entry = null;
			// Returns true as soon as the alert is pushed. The about dialog opens only later, when
			// the alert's action runs, and it does not block this call.
			if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_ABOUT, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
								{
									IsRead = false,
									Action = () =>
									{
										// This lambda runs when the alert's action is triggered,
										// not here. It reads UIHelper.Instance.CurrentTEControl at
										// that moment, which may differ from the teControl passed
										// in.
										var dsw = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.MESSAGE_ABOUT_SMARTPOINT);
										dsw.Content = new SmartpointAboutInformation();
										dsw.SizeToContent = SizeToContent.WidthAndHeight;
										dsw.Title = Properties.Resources.ABOUT_SMARTPOINT_WINDOW_TITLE;
										// The owner comes from the current terminal control's
										// parent window, so CenterOwner on the next line places
										// the modal dialog over that window.
										dsw.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.GetParentWindow());
										dsw.WindowStartupLocation = WindowStartupLocation.CenterOwner;
										dsw.ResizeMode = ResizeMode.NoResize;
										dsw.ShowDialog();
									},
									FullMessage = Properties.Resources.MESSAGE_ABOUT_SMARTPOINT_BODY,
									SummaryMessage = NonLocalizableResources.ABOUT_AGENT_ALERT_MESSAGE,
									Source = NonLocalizableResources.SMARTPOINT_NAME,
									ActionButtonTextContent = NonLocalizableResources.SMART_DIALOG_OK_CONTENT,
									ContentType = MessageContentTypeEnum.BasicText,
									Priority = PriorityTypeEnum.Frequent
								};
				// The alert is pushed on the calling thread. The test branches below marshal their
				// pushes through the terminal control's dispatcher instead.
				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_EXECUTABLE, StringComparison.InvariantCulture))
			{
				// These three branches only choose an entry and do not return. Later prefix checks
				// and the switch can still replace it before it is executed.
				entry = new ExecSpecialEntry(format, teControl);
			}
			else if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_TOGGLE_PLUGIN, StringComparison.InvariantCultureIgnoreCase) && Settings.Default.IsPluginDisablerActive)
			{
				// The match ignores case here, unlike the executable prefix above. If
				// IsPluginDisablerActive is false, the input falls through to the PILLOW test and
				// the later checks.
				entry = new TogglePluginSpecialEntry(format, teControl);
			}
			else if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_PILLOW, StringComparison.InvariantCultureIgnoreCase))
			{
				// The pillow prefix is also matched without regard to case.
				entry = new PillowSpecialEntry(format, teControl);
			}

			// This is a new if chain, not an else of the one above. It is evaluated even after an
			// entry was chosen, and any branch that matches returns here, so that entry is never
			// executed.
			if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_NEW, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_FREQUENT,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY_FREQUENT,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				// Dispatcher.Invoke runs the push synchronously on the terminal control's
				// dispatcher thread. The call after it therefore starts only once the push has
				// finished.
				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message, false)));
				// The two pauses space the three pushes 750 ms apart, so this branch holds the
				// caller for at least 1.5 seconds before it returns true.
				Thread.Sleep(750);

				var message2 = new AgentAlertMessage
				{
					IsRead = false,
					Image = (System.Windows.Media.Imaging.BitmapSource)System.Windows.Application.Current.FindResource("TestResource"),
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					MessageType = MessageTypeEnum.Information,
					ContentType = MessageContentTypeEnum.ImageText,
					Priority = PriorityTypeEnum.Frequent
				};

				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message2, false)));
				Thread.Sleep(750);

				// This message sets no Source and no IsRead.
				var message3 = new AgentAlertMessage
				{
					SummaryMessage = "This message will show until end of session or manual deletion",
					ActionButtonTextContent = "Ok (click & close)",
					Priority = PriorityTypeEnum.ActionNeeded,
					ContentType = MessageContentTypeEnum.BasicText,
					LifeTime = DateTime.Now.AddMinutes(1)
				};

				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message3, false)));

				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_ACTION_NEEDED, StringComparison.InvariantCulture))
			{
				var message3 = new AgentAlertMessage
				{
					SummaryMessage = "This message will show until end of session or manual deletion",
					ActionButtonTextContent = "Ok (click & close)",
					Priority = PriorityTypeEnum.ActionNeeded,
					ContentType = MessageContentTypeEnum.BasicText,
					LifeTime = DateTime.Now.AddMinutes(1)
				};

				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message3, false)));
				Thread.Sleep(750);

				var message2 = new AgentAlertMessage
				{
					IsRead = false,
					Image = (System.Windows.Media.Imaging.BitmapSource)System.Windows.Application.Current.FindResource("TestResource"),
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					MessageType = MessageTypeEnum.Information,
					ContentType = MessageContentTypeEnum.ImageText,
					Priority = PriorityTypeEnum.Frequent
				};

				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message2, false)));
				Thread.Sleep(750);

				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_FREQUENT,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY_FREQUENT,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AgentAlertsHelper.Instance.PushMessage(message, false)));

				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CATEGORY, StringComparison.InvariantCulture))
			{
				// The messages in this branch and the next share MESSAGE_CATEGORY_1 and differ
				// only in their summary text.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					Category = NonLocalizableResources.MESSAGE_CATEGORY_1,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				// This push runs on the calling thread without dispatcher marshalling, as do the
				// remaining alert branches except the timed one.
				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CATEGORY1, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_2,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					Category = NonLocalizableResources.MESSAGE_CATEGORY_1,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_CAT_ACTION_NEEDED, StringComparison.InvariantCulture))
			{
				// No Priority is set here. Only MessageType marks this message.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_3,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ContentType = MessageContentTypeEnum.BasicText,
					MessageType = MessageTypeEnum.Information
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CATEGORY2, StringComparison.InvariantCulture))
			{
				// Source is MESSAGE_TEST_PLUGIN_NAME, the same value DeleteMessageFromPlugin
				// receives further down. Messages from this branch, the next one and the
				// hotel-passive branch are therefore removed by that entry.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY2,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY_CATEGORY2,
					Source = NonLocalizableResources.MESSAGE_TEST_PLUGIN_NAME,
					Category = NonLocalizableResources.MESSAGE_CATEGORY_2,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CATEGORY3, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_CATEGORY3,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY_CATEGORY2,
					Source = NonLocalizableResources.MESSAGE_TEST_PLUGIN_NAME,
					Category = NonLocalizableResources.MESSAGE_CATEGORY_2,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Urgent
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE, StringComparison.InvariantCulture))
			{
				// The hotel passive sell dialog is built only when the alert's action runs, so
				// nothing touches the connection until then.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					Action = () =>
					{
						var dialogWindow = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.HOTEL_PASSIVE_SELL_WINDOW_NAME);
						dialogWindow.Title = Properties.Resources.HOTEL_PASSIVE_SELL_WINDOW_TITLE;
						dialogWindow.ResizeMode = ResizeMode.NoResize;
						dialogWindow.SizeToContent = SizeToContent.WidthAndHeight;
						// The owner is derived from SmartTerminalWindow rather than the parent
						// window used by the about dialog, and the window is centered on screen,
						// not on its owner.
						dialogWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
						var viewModel = new HotelPassiveSellViewModel();
						var view = new HotelPassiveSellView { DataContext = viewModel };
						var connection = UIHelper.Instance.CurrentTEControl.Connection;
						// The connection's communication factory is cast to the concrete
						// CommunicationFactory type, which throws if it is another implementation.
						// The view model is loaded before the view becomes the dialog content and
						// ShowDialog blocks.
						viewModel.LoadHotelPassiveSell((CommunicationFactory)connection.CommunicationFactory);
						dialogWindow.Content = view;
						dialogWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
						dialogWindow.ShowDialog();
					},
					FullMessage = Properties.Resources.MESSAGE_ABOUT_SMARTPOINT_BODY,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_HOTEL_PASSIVE,
					Source = NonLocalizableResources.MESSAGE_TEST_PLUGIN_NAME,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_HOTEL_PASSIVE_BUTTON,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Frequent
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_BASIC, StringComparison.InvariantCulture))
			{
				// This message has no Action but still sets an action button text.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					FullMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_BODY_BASIC,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_BASIC,
					Source = NonLocalizableResources.MESSAGE_SOURCE_AGENT_ALERTS,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
					ContentType = MessageContentTypeEnum.BasicText
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_ACTION, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					ActionButtonTextContent = NonLocalizableResources.HELPMENU_ASK_BUTTON_CONTENT,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_WITH_ACTION,
					ContentType = MessageContentTypeEnum.BasicText,
					MessageType = MessageTypeEnum.Information,
					Source = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SOURCE_WITH_ACTION
				};

				// The action is assigned after construction. It still runs only when the alert
				// action is triggered.
				message.Action = () =>
				{
					var browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow(NonLocalizableResources.HELPMENU_ASK_WINDOW_NAME);
					browserWindow.Title = NonLocalizableResources.HELPMENU_ASK;
					browserWindow.NoClose = false;
					// The width is doubled from the current terminal control, for example 600
					// gives 1200.
					browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2;
					var browser = browserWindow.Content as BrowserControl;
					// If the window already holds a BrowserControl, it is shown as it is without
					// navigating again. Only a newly created control is pointed at
					// HELPMENU_ASK_URL.
					if (browser == null)
					{
						browser = new BrowserControl();
						browser.NavigateTo(NonLocalizableResources.HELPMENU_ASK_URL);
						browserWindow.Content = browser;
					}
					// Show is non-modal, unlike the dialogs above that use ShowDialog.
					browserWindow.Show();
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;

			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL_INLINE, StringComparison.InvariantCulture))
			{
				// The Button itself is the message content, rendered through the Template content
				// type. Setting Style to null clears any explicit style, and with Action null no
				// action button text is given.
				var message = new AgentAlertMessage
				{
					Content = new Button() { Style = null, Content = "Test Button"},
					Action = null,
					Source = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SOURCE_CUSTOM_CONTROL,
					ContentType = MessageContentTypeEnum.Template,
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_IMAGE_AND_ACTION, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					IsRead = false,
					Image = (System.Windows.Media.Imaging.BitmapSource)System.Windows.Application.Current.FindResource("TestResource"),
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_4,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
					MessageType = MessageTypeEnum.Information,
					ContentType = MessageContentTypeEnum.ImageText
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;

			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_CUSTOM_CONTROL, StringComparison.InvariantCulture))
			{
				// It differs from the inline variant above only by a no-op action and an OK button
				// text. Both branches match by prefix, so the longer of any two prefixes that
				// share a start must be tested first to be reachable.
				var message = new AgentAlertMessage
				{
					Content = new Button() { Style = null, Content = "Test Button" },
					Action = () => { },
					ActionButtonTextContent = NonLocalizableResources.SMART_DIALOG_OK_CONTENT,
					Source = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SOURCE_CUSTOM_CONTROL,
					ContentType = MessageContentTypeEnum.Template,
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_RTFTEXT, StringComparison.InvariantCulture))
			{
				//Test Message with RTFText.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_6,
					Source = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SOURCE_RTFTEXT,
					MessageType = MessageTypeEnum.ActionNeeded,
					ContentType = MessageContentTypeEnum.BasicText
				};

				// Despite its branch name, this message carries only a summary, with MessageType
				// ActionNeeded and BasicText content.
				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WARNING, StringComparison.InvariantCulture))
			{
				var message = new AgentAlertMessage
				{
					IsRead = false,
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_WARNING,
					Source = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SOURCE_WARNING,
					MessageType = MessageTypeEnum.Warning,
					ContentType = MessageContentTypeEnum.BasicText
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_NO_ACTION, StringComparison.InvariantCulture))
			{
				// The empty lambda gives the alert an action button that does nothing when
				// clicked.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					Action = () => { },
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_NO_ACTION,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
					ContentType = MessageContentTypeEnum.BasicText
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_WITH_IMAGE_NO_ACTION, StringComparison.InvariantCulture))
			{
				// An image is attached, but ContentType is BasicText, not ImageText as in the
				// image-and-action branch.
				var message = new AgentAlertMessage
				{
					IsRead = false,
					Image = (System.Windows.Media.Imaging.BitmapSource)System.Windows.Application.Current.FindResource("TestResource"),
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_4,
					Source = NonLocalizableResources.SMARTPOINT_NAME,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
					MessageType = MessageTypeEnum.Information,
					ContentType = MessageContentTypeEnum.BasicText
				};

				AgentAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_MULTI, StringComparison.InvariantCulture))
			{
				//Test Message with multi messages.
				var messages = new List<IMessage>();
				// The two messages differ only in summary and priority, Nicetohave and Frequent.
				var m1 = new AgentAlertMessage
				{
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_7,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Nicetohave,
					IsRead = false,
					Source = NonLocalizableResources.APPLICATION_NAME
				};

				var m2 = new AgentAlertMessage
				{
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_8,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Frequent,
					IsRead = false,
					Source = NonLocalizableResources.APPLICATION_NAME
				};

				messages.Add(m1);
				messages.Add(m2);

				// Both messages go to the list overload in a single push. The tab-column branch
				// below instead pushes each message by itself.
				AgentAlertsHelper.Instance.PushMessage(messages, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.DIN_REMOVE_PLUGIN_MESSAGE, StringComparison.InvariantCulture))
			{
				// Removes alerts by their source value, here the one used by the category-two,
				// category-three and hotel-passive test messages.
				AgentAlertsHelper.Instance.DeleteMessageFromPlugin(NonLocalizableResources.MESSAGE_TEST_PLUGIN_NAME);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_PUSH_AT10SECONDS, StringComparison.InvariantCulture))
			{
				//Test Message that will be pushed at 10 seconds after executed.
				var timer = new System.Timers.Timer();
				// The interval is in milliseconds, so the message appears ten seconds after the
				// entry returns.
				timer.Interval = 10000;
				// System.Timers.Timer raises Elapsed on a thread-pool thread. The handler
				// therefore hands the push to the terminal control's dispatcher instead of
				// touching the UI directly.
				timer.Elapsed += (sender, e) =>
					{
						var mess = new AgentAlertMessage
						{
							FullMessage = "",
							SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_SUMMARY_NO_ACTION,
							Source = NonLocalizableResources.APPLICATION_NAME,
							ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
							ContentType = MessageContentTypeEnum.BasicText
						};

						UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal,
							new Action(() => { AgentAlertsHelper.Instance.PushMessage(mess, false); }));

						// AutoReset defaults to true, so without this Stop the message would be
						// pushed again every ten seconds. The closure keeps a reference to the
						// timer until it fires.
						timer.Stop();
					};
				// Start returns at once, so the branch reports success before the delayed push
				// happens.
				timer.Start();
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.MESSAGE_TEST_MESSAGE_TAB_COLIMN, StringComparison.InvariantCulture))
			{
				// Neither message sets a Source.
				var messages = new List<IMessage>();

				var m1 = new AgentAlertMessage
				{
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_TAB_NICETOHAVE_4,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Nicetohave,
					IsRead = false
				};

				var m2 = new AgentAlertMessage
				{
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.MESSAGE_TEST_MESSAGE_TAB_ACTION_3,
					ContentType = MessageContentTypeEnum.BasicText,
					Priority = PriorityTypeEnum.Frequent,
					IsRead = false
				};

				messages.Add(m1);
				messages.Add(m2);

				// The loop casts each IMessage back to AgentAlertMessage and pushes it through the
				// single-message overload, one call per message.
				foreach (AgentAlertMessage tabMessage in messages)
				{
					AgentAlertsHelper.Instance.PushMessage(tabMessage, false);
				}
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.SMARTALERT_SIMPLE_TEST_MESSAGE, StringComparison.InvariantCulture))
			{
				// Smart alerts go through SmartAlertsHelper, a separate channel from the agent
				// alerts above.
				var message = new SmartAlertMessage
				{
					Source = NonLocalizableResources.SMARTALERT_TEST_SOURCE,
					Content = NonLocalizableResources.SMARTALERT_ACTION_TEST_CONTENT,
					ContentType = MessageContentTypeEnum.BasicText,
					MessageType = MessageTypeEnum.Information
				};

				SmartAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.SMARTALERT_SMART_DIALOG_TEST_MESSAGE, StringComparison.InvariantCulture))
			{
				//Test Message Action with SmartDialog.
				var message = new SmartAlertMessage
				{
					FullMessage = "",
					SummaryMessage = NonLocalizableResources.SMARTALERT_SMART_DIALOG_TEST_SUMMARY,
					Source = NonLocalizableResources.APPLICATION_NAME,
					ActionButtonTextContent = NonLocalizableResources.MESSAGE_TEST_MESSAGE_OK_CONTENT,
					ContentType = MessageContentTypeEnum.BasicText
				};

				SmartAlertsHelper.Instance.PushMessage(message, false);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_LOG, StringComparison.InvariantCulture))
			{
				// Unlike the first chain, this branch executes its entry at once and returns the
				// result. Nothing below it is evaluated for log-prefixed input.
				entry = new SharedServiceLoggingEntry(format);
				return entry.Execute();
			}

			// This check runs after both chains, so it replaces any entry picked in the first
			// chain. If the upper-cased text also equals a switch constant, the switch replaces
			// this entry in turn.
			if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_SHARED_SERVICES, StringComparison.InvariantCulture))
			{
				entry = new SharedServicesEnvSwitchEntry(format, teControl);
			}
			// The prefix is a literal matched case-sensitively, and it likewise overrides any
			// earlier choice.
			if (format.StartsWith("Call", StringComparison.InvariantCulture))
			{
				entry = new HoldSeatSpecialEntry(format);
			}

			// Cases match only when the whole upper-cased text equals a constant. ToUpper uses the
			// current culture, and a constant containing lowercase letters can never match. The
			// default case leaves any entry chosen above in place.
			switch (format.ToUpper())
			{
				case NonLocalizableResources.SPECIAL_ENTRY_HELP:
					entry = new HelpSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_RELOAD:
					entry = new RestartSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PANEL_LEFT:
					entry = new ShowPanelSpecialEntry(NonLocalizableResources.PANEL_LEFT, Panels.Left);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PANEL_TOP:
					entry = new ShowPanelSpecialEntry(NonLocalizableResources.PANEL_TOP, Panels.Top);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PANEL_BOTTOM:
					entry = new ShowPanelSpecialEntry(NonLocalizableResources.PANEL_BOTTOM, Panels.Bottom);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PANEL_RIGHT:
					entry = new ShowPanelSpecialEntry(NonLocalizableResources.PANEL_RIGHT, Panels.Right);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_WINDOWS:
					entry = new ListWindowsSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_RELEASE_MEMORY:
					entry = new ReleaseMemorySpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_ENABLES:
					// With the plugin disabler inactive, entry keeps whatever earlier checks set,
					// often null, so the method returns false. The same holds for the three
					// guarded cases below.
					if (Settings.Default.IsPluginDisablerActive)
					{
						entry = new EnablePluginsSpecialEntry(true);
					}
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_DISABLES:
					if (Settings.Default.IsPluginDisablerActive)
					{
						entry = new EnablePluginsSpecialEntry(false);
					}
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_SPECIAL_ENTRIES:
					entry = new ShowMenuItemsSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_LOCATIONS:
					entry = new ShowWindowsLocationsFileSpecialEntry();
					break;
				// The two this-plugin cases receive teControl, unlike the global enable and
				// disable cases above.
				case NonLocalizableResources.SPECIAL_ENTRY_ENABLE_THIS:
					if (Settings.Default.IsPluginDisablerActive)
					{
						entry = new EnablePluginThisSpecialEntry(true, teControl);
					}
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_DISABLE_THIS:
					if (Settings.Default.IsPluginDisablerActive)
					{
						entry = new EnablePluginThisSpecialEntry(false, teControl);
					}
					break;
				// The session, cache, connection-selector list, controls list and admin entries
				// take no arguments. Their behavior lives entirely in their own classes.
				case NonLocalizableResources.SPECIAL_ENTRY_SESSION:
					entry = new SessionSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SESSIONS_DELETE_CACHE:
					entry = new DeletePluginCacheSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_CONNECTION_SELECTOR:
					entry = new ListConnSelectorSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_CONTROLS:
					entry = new ListTEControlsSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_ADMIN:
					entry = new AdminSpecialEntry();
					break;
				// The flag chooses the detailed configuration output for the second constant and
				// the short output for the first.
				case NonLocalizableResources.SPECIAL_ENTRY_CONFIG:
					entry = new ConfigSpecialEntry(false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CONFIG_DETAILED:
					entry = new ConfigSpecialEntry(true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_TRAVELDATA:
					entry = new TraveldataSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_TERMINAL:
					entry = new TerminalSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LANGUAGES:
					// The languages pair and the logging pair below differ only by their boolean
					// argument, true for the first constant and false for the second.
					entry = new LanguagesSpecialEntry(teControl, true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LANGUAGES1:
					entry = new LanguagesSpecialEntry(teControl, false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_KEYBOARD_MAPPING:
					entry = new KeyboardMappingSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CONNECTION_SELECTOR:
					entry = new GDSSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CONNECTION:
					entry = new ConnectionSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_RT:
					entry = new TestRTBSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_HS:
					entry = new ShowHistorySpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_COMMANDS:
					entry = new CommandsSpecialEntries(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_TIME:
					entry = new TimeSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_THROW:
					entry = new ErrorSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LOGGING:
					entry = new DebugSpecialEntry(true, teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LOGGING1:
					entry = new DebugSpecialEntry(false, teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_ON:
					entry = new MarketplaceSpecialEntry(teControl, true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_OFF:
					entry = new MarketplaceSpecialEntry(teControl, false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_STATUS:
					// Prints at once and returns true. The boolean's ToString appends "True" or
					// "False" to the status text.
					UIHelper.Instance.ShowMessageInTerminal(NonLocalizableResources.MARKETPLACE_STATUS_MESSAGE + Settings.Default.MarketplaceEnabled.ToString(), teControl);
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_PLUGINS_STATUS:
					entry = new MarketplacePluginsStatusSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_LICENSES_STATUS:
					entry = new MarketplaceLicensesStatusSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_UNCERTIFY:
					entry = new MarketplaceUncertifyAllSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_INCREMENTALUPDATES_ON:
					entry = new IncrementalUpdatesSpecialEntry(teControl, true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_INCREMENTALUPDATES_OFF:
					entry = new IncrementalUpdatesSpecialEntry(teControl, false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_INCREMENTALUPDATES_STATUS:
					// The status template is filled with the ON or OFF text chosen from
					// IncrementalUpdatesEnabled, then printed at once.
					UIHelper.Instance.ShowMessageInTerminal(string.Format(NonLocalizableResources.INCREMENTALUPDATES_STATUS_MESSAGE, Settings.Default.IncrementalUpdatesEnabled ? NonLocalizableResources.AGENTITEM_ON : NonLocalizableResources.AGENTITEM_OFF), teControl);
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_LIST_AVAILABLE_PLUGINS:
					entry = new ListPluginsSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_THIS:
					entry = new ThisSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_MARKETPLACE_THIS_INFO:
					entry = new InfoSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_CONNECTIONS_WINDOWS_MODE:
					entry = new ListAllConnectionsSpecialEntry(teControl);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LIST_CONNECTIONS:
					entry = new ListConnectionsSpecialEntry(teControl);
					break;
				// Both flight constants fall through to the same window, so direct and passive
				// entries open identical windows.
				case NonLocalizableResources.SPECIAL_ENTRY_FLIGHT_DIRECT:
				case NonLocalizableResources.SPECIAL_ENTRY_FLIGHT_PASSIVE:
					Helpers.CreateFlightSellWindow.FlightDirectPassiveSellWindow();
					return true;
				// The hotel and car cases each open their window at once and return true,
				// bypassing the final execution step.
				case NonLocalizableResources.SPECIAL_ENTRY_HOTEL_DIRECT:
					Helpers.CreateHotelSellWindow.HotelDirectSellModifyWindow();
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_HOTEL_PASSIVE:
					Helpers.CreateHotelSellWindow.HotelPassiveSellWindow();
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_CAR_DIRECT:
					Helpers.CreateCarSellWindow.CarDirectSellModifyWindow();
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_CAR_PASSIVE:
					Helpers.CreateCarSellWindow.CarPassiveSellWindow();
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_PRETTY_LOGGING_LONG:
					// The shared-services logging entry runs here, inside the switch, while the
					// LoggingSpecialEntry assigned below runs only at the end. Shared-services
					// logging is therefore switched before the other logging.
					ISpecialEntry logOn = new SharedServiceLoggingEntry(NonLocalizableResources.SPECIAL_ENTRY_PRETTY_LOGGING);
					bool on = logOn.Execute();
					entry = new LoggingSpecialEntry(true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_LOGGINGOFF:
					// Logging off follows the same order, with the shared-services entry given the
					// literal "LOGOFF".
					ISpecialEntry logOff = new SharedServiceLoggingEntry("LOGOFF");
					logOff.Execute();
					entry = new LoggingSpecialEntry(false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_COPY_LOG:
					entry = new CopyLogSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CLEARLOG:
					entry = new ClearLogSpecialEntry(NonLocalizableResources.SPECIAL_ENTRY_CLEARLOG);
					break;
				// Each shared-services case passes one switch value, so a single entry class
				// covers all-on, all-off, the three per-service toggles and status.
				case NonLocalizableResources.SPECIAL_ENTRY_SHARED_SERVICES_ON:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.AllOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SHARED_SERVICES_OFF:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.AllOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_FARESHOP_ON:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.FareShopOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_ANCILLARIES_ON:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.AncillariesOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PAIDSEATING_ON:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.PaidSeatingOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_FARESHOP_OFF:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.FareShopOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_ANCILLARIES_OFF:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.AncillariesOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_PAIDSEATING_OFF:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.PaidSeatingOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SHARED_SERVICES_STATUS:
					entry = new SharedServicesSpecialEntry(SharedServicesSpecialEntry.Switch.ShowStatus);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SHARED_SERVICES_VERSION:
					DisplayServicesVersion();
					return true;
				case NonLocalizableResources.SPECIAL_ENTRY_NOTIFICATIONS_ON:
					// The flag is false for the notifications ON constant and true for OFF, while
					// the fiddle pair below passes true for ON. Keep each pairing as it stands
					// when editing.
					entry = new SmartpointExecutionSettings(NonLocalizableResources.SPECIAL_ENTRY_NOTIFICATIONS, false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_NOTIFICATIONS_OFF:
					entry = new SmartpointExecutionSettings(NonLocalizableResources.SPECIAL_ENTRY_NOTIFICATIONS, true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_GET_UPDATES:
					// The update entry receives the current incremental-updates setting as read at
					// this moment.
					entry = new GetUpdatesSpecialEntry(teControl, Settings.Default.IncrementalUpdatesEnabled);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_FIDDLE_ON:
					entry = new SmartpointExecutionSettings(NonLocalizableResources.SPECIAL_ENTRY_FIDDLE, true);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_FIDDLE_OFF:
					entry = new SmartpointExecutionSettings(NonLocalizableResources.SPECIAL_ENTRY_FIDDLE, false);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SEATGURU_ON:
					entry = new SeatGuruSpecialEntry(SeatGuruSpecialEntry.Switch.On);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_SEATGURU_OFF:
					entry = new SeatGuruSpecialEntry(SeatGuruSpecialEntry.Switch.Off);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_ENABLE_FIDDLER:
					entry = new EnableFiddlerSpecialEntry();
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_APPINSIGHTS_ON:
					entry = new ApplicationInsightsSpecialEntry(ApplicationInsightsSpecialEntry.SwitchApplicationInsights.ApplicationInsightOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_APPINSIGHTS_OFF:
					entry = new ApplicationInsightsSpecialEntry(ApplicationInsightsSpecialEntry.SwitchApplicationInsights.ApplicationInsightOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CERTIFICATION_ON:
					entry = new ApplicationInsightsSpecialEntry(ApplicationInsightsSpecialEntry.SwitchApplicationInsights.CrypticEntryLoggingOn);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_CERTIFICATION_OFF:
					entry = new ApplicationInsightsSpecialEntry(ApplicationInsightsSpecialEntry.SwitchApplicationInsights.CrypticEntryLoggingOff);
					break;
				case NonLocalizableResources.SPECIAL_ENTRY_APPINSIGHTS_STATUS:
					entry = new ApplicationInsightsSpecialEntry(ApplicationInsightsSpecialEntry.SwitchApplicationInsights.ApplicationInsightsStatus);
					break;
				default:
					break;
			}

			// StartsWith without a StringComparison uses the current culture and is
			// case-sensitive. Because this check runs after the switch, a match returns true and
			// drops any entry already chosen.
			if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_SSTID)) // Need to keep it off the case statement because of dynamically appended text
			{
				UIHelper.Instance.ShowMessageInTerminal(SessionTransactionIds.GetSessionTransactionIDs(), UIHelper.Instance.CurrentTEControl);
				return true;
			}
			else if (format.StartsWith(NonLocalizableResources.SPECIAL_ENTRY_SD_VERSION, StringComparison.InvariantCulture))
			{
				// The structured-data version check also runs after the switch and returns without
				// executing any chosen entry.
				DisplaySdVersion();
				return true;
			}

			// This is the single execution point for entries chosen above. Its result becomes the
			// method's result, and false means no check recognized the input.
			if (entry != null)
				return entry.Execute();
			else
				return false;
		}

		/// <summary>
		/// Displays a message with the loaded services versions
		/// </summary>
		private static void DisplayServicesVersion()
		{
			// Each version is appended followed by a newline, giving one version per line. An
			// empty list prints an empty message.
			var versions = new StringBuilder();

			foreach (var version in SharedServicesManager.ServicesVersionList)
			{
				versions.Append(version).AppendLine();
			}

			UIHelper.Instance.ShowMessageInTerminal(versions.ToString(), UIHelper.Instance.CurrentTEControl);
		}

		/// <summary>
		/// Displays a message with the loaded SD versions
		/// </summary>
		private static void DisplaySdVersion()
		{
			// Each pair is a name and a version whose underscores become dots, for example a value
			// "2_1_0" under key "Air" prints "Air: 2.1.0".
			IEnumerable<KeyValuePair<string, string>> versions = ElsavanFactory.GetStructuredDataVersions();
			string message = string.Empty;

			foreach (KeyValuePair<string, string> keyValuePair in versions)
			{
				// Concatenation builds a new string for each pair. A null Value would throw here.
				message += keyValuePair.Key + ": " + keyValuePair.Value.Replace('_', '.') + Environment.NewLine;
			}

			UIHelper.Instance.ShowMessageInTerminal(message, UIHelper.Instance.CurrentTEControl);
		}

		#region Settings Helper Methods

		/// <summary>
		/// Adds a setting control using the settings information
		/// </summary>
		/// <param name="paragraph">paragraph to add the control to</param>
		/// <param name="prop">property name to get the setting information from</param>
		/// <param name="defaults">defaults object to get the settings up</param>
		private static void AddSettingControl(Paragraph paragraph, SettingsPropertyValue prop, SettingsBase defaults)
		{
			// Stays null for any property type other than string, bool, int or double. The label
			// is then still added, followed by an empty inline container.
			Control control = null;
			SettingsProperty settingsProperty = prop.Property;
			if (settingsProperty != null)
			{
				if (settingsProperty.PropertyType == typeof(string))
				{
					// String settings get a 150-wide text box showing the current value.
					// PropertyValue must not be null here or in the numeric branch, since ToString
					// is called on it.
					control = new TextBox
								  {
									  Width = 150,
									  Text = prop.PropertyValue.ToString()
								  };
				}
				else if (settingsProperty.PropertyType == typeof(bool))
				{
					// The checkbox state comes from the property's DefaultValue converted with
					// Convert.ToBoolean, not from its current PropertyValue.
					control = new CheckBox
								  {
									  IsChecked = Convert.ToBoolean(settingsProperty.DefaultValue)
								  };
				}
				else if (settingsProperty.PropertyType == typeof(int) || settingsProperty.PropertyType == typeof(double))
				{
					// Int and double settings share a narrower 50-wide text box. UpdateProperties
					// later parses the text back by the property type.
					control = new TextBox
								  {
									  Width = 50,
									  Text = prop.PropertyValue.ToString()
								  };
				}

				if (control != null)
				{
					// The control's Name is taken from the setting name, which WPF accepts only
					// when it is a valid identifier.
					control.Name = settingsProperty.Name;
					// The Tag carries the SettingsPropertyValue so UpdateProperties can recover
					// the property and its type from the control alone.
					control.Tag = prop;
					// Every loss of focus writes the control's value back and saves the settings,
					// so each edit is saved at once.
					control.LostFocus += (sender, e) => UpdateProperties(sender as Control, defaults);
				}
				// The layout per setting is a bold "Name:" label, the editor, then a line break,
				// appended in that order to the paragraph.
				paragraph.Inlines.Add(new Bold(new Run(settingsProperty.Name + ":")));
				var s = new InlineUIContainer(control);
				paragraph.Inlines.Add(s);
				paragraph.Inlines.Add(Environment.NewLine);
			}
		}

		/// <summary>
		/// Gets the information from a control and sets the appropiate 
		/// property in the settings instance
		/// </summary>
		/// <param name="control">control to get the information from</param>
		/// /// <param name="defaults">defaults to update the property value</param>
		internal static void UpdateProperties(Control control, SettingsBase defaults)
		{
			// Controls whose Tag is not a SettingsPropertyValue assign nothing, yet the settings
			// are still saved below.
			var prop = control.Tag as SettingsPropertyValue;
			if (prop != null)
			{
				SettingsProperty settingsProperty = prop.Property;
				if (control is TextBox)
				{
					if (settingsProperty.PropertyType == typeof(string))
					{
						defaults[prop.Name] = ((TextBox)control).Text;
					}
					else if (settingsProperty.PropertyType == typeof(int))
					{
						defaults[prop.Name] = Convert.ToInt32(((TextBox)control).Text);
					}
					else if (settingsProperty.PropertyType == typeof(double))
					{
						defaults[prop.Name] = Convert.ToDouble(((TextBox)control).Text);
					}
				}
				else if (control is CheckBox)
				{
					// IsChecked is a nullable bool, so the stored value can be null when the
					// checkbox is in the indeterminate state.
					defaults[prop.Name] = ((CheckBox)control).IsChecked;
				}
			}
			// Save runs on every call, whether or not a value was assigned above.
			defaults.Save();
		}

		#endregion
	}
}
