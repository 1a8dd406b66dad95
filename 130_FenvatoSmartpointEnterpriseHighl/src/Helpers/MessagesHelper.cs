/*
 * Delivers policy messages and message boxes to the agent alerts panel from any caller thread.
 * Each public method starts a short-lived STA thread that synchronously invokes its work on the
 * dispatcher of the current terminal control. The caller therefore returns at once while the UI
 * work runs on that control's thread. Before they are pushed, policy messages are rewritten in
 * place so that each carries a WPF view as its content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Fenvato.PolicyGateway.Models;
using Fenvato.Smartpoint.CommonLibrary.Interfaces;
using Fenvato.Smartpoint.Enterprise.Highlighting.Properties;
using Fenvato.Smartpoint.Enterprise.ViewModels;
using Fenvato.Smartpoint.Enterprise.Views;
using Fenvato.Smartpoint.Enterprise.Highlighting.Views;
using Fenvato.Smartpoint.Helpers.AgentAlerts;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Enterprise.Highlighting.Helpers
{
	public static class MessagesHelper
	{
		public static void SendPolicyMessages(List<PolicyMessageModel> policyMessageModelList, bool clearMessagesBefore)
		{
			// Shows the alerts panel by default.
			MessagesHelper.SendPolicyMessages(policyMessageModelList, clearMessagesBefore, true);
		}

		public static void SendPolicyMessages(List<PolicyMessageModel> policyMessageModelList, bool clearMessagesBefore, bool displayPanel)
		{
			// An empty list returns before any thread starts, so nothing is pushed and earlier
			// messages are not cleared, even when clearMessagesBefore is true.
			if (!policyMessageModelList.Any<PolicyMessageModel>())
			{
				return;
			}

			Thread thread = new Thread(() =>
			{
				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
				{
					// Content views must be built before the push, because the pushed messages are
					// the same objects whose Content is set here.
					MessagesHelper.UpdatePolicyMessagesContent(policyMessageModelList);
					AgentAlertsHelper.Instance.PushMessage((from m in policyMessageModelList.OfType<IMessage>()
															select m).ToList<IMessage>(), clearMessagesBefore, displayPanel);
				}));
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void RemoveMessages(string category)
		{
			Thread thread = new Thread(() =>
			{
				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
				{
					AgentAlertsHelper.Instance.DeleteMessageFromPlugin(category);
				}));
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		public static void ShowMessageBoxWrapper(string message, MessageBoxButton buttons, MessageBoxImage imageToDisplay)
		{
			Thread thread = new Thread(() =>
			{
				UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
				{
					UIHelper.Instance.ShowMessageBox(message, buttons, imageToDisplay);
				}));
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		/// <summary>
		/// Rewrites each message in place; afterwards every message has ContentType
		/// SummaryMessagesPaginated and a view as its Content.
		/// </summary>
		private static void UpdatePolicyMessagesContent(IEnumerable<PolicyMessageModel> policyMessageModelList)
		{
			foreach (PolicyMessageModel message in policyMessageModelList)
			{
				if (message.ContentType.Equals(MessageContentTypeEnum.SummaryMessagesPaginated))
				{
					List<string> textMessagesList = new List<string>
					{
						message.SummaryMessage
					};
					SmartPaginatedBrowserView contentView = new SmartPaginatedBrowserView();
					// The paginated view gets a one-page list holding only the summary text.
					SmartPaginatedBrowserViewModel viewModel = new SmartPaginatedBrowserViewModel(textMessagesList);
					contentView.DataContext = viewModel;
					message.Content = contentView;
				}
				else
				{
					string title = message.Title;
					// A missing or empty title becomes the agent-message resource text, formatted
					// with the configured agency name.
					message.Title = (string.IsNullOrEmpty(title) ? 
						string.Format(Resources.POLICIES_MESSAGE_FROM_AGENT, Settings.Default.AgencyName) : 
						title);

					PolicyTextMessageView contentView = new PolicyTextMessageView
					{
						DataContext = message
					};

					message.Content = contentView;
					message.ContentType = MessageContentTypeEnum.SummaryMessagesPaginated;
				}
			}
		}
	}
}
