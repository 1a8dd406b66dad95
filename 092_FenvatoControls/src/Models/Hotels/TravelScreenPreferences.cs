/*
 * Holds the travel screen preferences message state for data binding: whether it is visible,
 * whether preferences are refused, the current and suggested On/Off states, a refusal message and
 * a "Search performed with" caption. Each property raises PropertyChanged only when its value
 * changes. ShowTravelScreenPreferencesPopup runs per search and picks the variant from the
 * preferences type and the search type. ShowNotAllowedState shows the refused variant, and
 * CloseTravelScreenPrefsMessage hides both. SwitchTravelScreenPreferences records a switch in a
 * private flag, which the next popup call reads together with the last remembered type.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Fenvato.Controls.Models.Annotations;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Hotels
{
	public class TravelScreenPreferences : INotifyPropertyChanged
	{
		private const string SearchPerformedWith = "Search performed with";
		private const string StateOn = "On";
		private const string StateOff = "Off";

		/// <summary>
		/// Set by SwitchTravelScreenPreferences and read by the next
		/// ShowTravelScreenPreferencesPopup call that has no usable type. Most paths through that
		/// method clear it again.
		/// </summary>
		private bool travelScreenPreferencesTurnedOff;
		/// <summary>
		/// Type from the last popup that had one, reused for the caption when the Off/On variant is
		/// shown. ShowNotAllowedState resets it to NotAvailable, which gives a bare caption.
		/// </summary>
		private TravelScreenPreferencesType lastTravelScreenPreferencesType;

		private bool isTravelScreenPrefsVisible;
		private bool travelScreenPrefsNotAllowed;
		private string currentState;
		private string suggestedState;
		private string tscNotAllowedMessage;
		private string searchPerformedWithText;

		public TravelScreenPreferences()
		{
		}

		public bool IsTravelScreenPrefsVisible
		{
			get
			{
				return isTravelScreenPrefsVisible;
			}
			set
			{
				if (object.Equals(isTravelScreenPrefsVisible, value))
				{
					return;
				}

				this.isTravelScreenPrefsVisible = value;
				this.OnPropertyChanged(nameof(this.IsTravelScreenPrefsVisible));
			}
		}

		public bool TravelScreenPrefsNotAllowed
		{
			get
			{
				return this.travelScreenPrefsNotAllowed;
			}
			set
			{
				if (object.Equals(travelScreenPrefsNotAllowed, value))
				{
					return;
				}

				this.travelScreenPrefsNotAllowed = value;
				this.OnPropertyChanged(nameof(this.TravelScreenPrefsNotAllowed));
			}
		}

		public string CurrentState
		{
			get
			{
				return this.currentState;
			}
			set
			{
				if (string.Equals(this.currentState, value, StringComparison.Ordinal))
				{
					return;
				}

				this.currentState = value;
				this.OnPropertyChanged(nameof(this.CurrentState));
			}
		}

		public string SuggestedState
		{
			get
			{
				return this.suggestedState;
			}
			set
			{
				if (string.Equals(this.suggestedState, value, StringComparison.Ordinal))
				{
					return;
				}

				this.suggestedState = value;
				// UseTravelscreenPreferences is computed from SuggestedState, so its change is
				// announced here as well.
				this.OnPropertyChanged(nameof(this.UseTravelscreenPreferences));
				this.OnPropertyChanged(nameof(this.SuggestedState));
			}
		}

		public string TscNotAllowedMessage
		{
			get
			{
				return this.tscNotAllowedMessage;
			}
			set
			{
				if (string.Equals(this.tscNotAllowedMessage, value, StringComparison.Ordinal))
				{
					return;
				}

				this.tscNotAllowedMessage = value;
				this.OnPropertyChanged(nameof(this.TscNotAllowedMessage));
			}
		}

		public string SearchPerformedWithText
		{
			get
			{
				return this.searchPerformedWithText;
			}
			set
			{
				if (string.Equals(this.searchPerformedWithText, value, StringComparison.Ordinal))
				{
					return;
				}

				this.searchPerformedWithText = value;
				this.OnPropertyChanged(nameof(this.SearchPerformedWithText));
			}
		}

		public bool UseTravelscreenPreferences
		{
			get
			{
				// True only when SuggestedState is exactly "On"; null and "Off" both give false.
				return this.SuggestedState == StateOn;
			}
		}

		public void CloseTravelScreenPrefsMessage()
		{
			this.IsTravelScreenPrefsVisible = false;
			this.TravelScreenPrefsNotAllowed = false;
		}

		public void ShowTravelScreenPreferencesPopup(TravelScreenPreferencesType? tscType, SearchTypes? searchType)
		{
			var searchPerformedWithMessage = string.Empty;
			// A usable type shows the variant that suggests going from On to Off and forgets any
			// earlier switch.
			if (tscType.HasValue && tscType != TravelScreenPreferencesType.NotAvailable)
			{
				this.IsTravelScreenPrefsVisible = true;
				this.TravelScreenPrefsNotAllowed = false;
				this.CurrentState = StateOn;
				this.SuggestedState = StateOff;
				this.lastTravelScreenPreferencesType = tscType.Value;
				this.travelScreenPreferencesTurnedOff = false;
				searchPerformedWithMessage = TscPrefTypeString(tscType.Value);
			}
			else if (this.travelScreenPreferencesTurnedOff)
			{
				switch (searchType)
				{
					// These search types consume the switch and return before the caption is
					// touched, so no message is shown for them.
					case SearchTypes.SpecialProgramSearch:
					case SearchTypes.StaticSearch:
					case SearchTypes.TscSearch:
					case SearchTypes.TdoSearch:
						this.travelScreenPreferencesTurnedOff = false;
						return;
					default:
						this.IsTravelScreenPrefsVisible = true;
						this.TravelScreenPrefsNotAllowed = false;
						// Quick searches of these two kinds keep the flag set, so the Off/On
						// variant appears again on the next call. Any other search consumes the
						// flag.
						if (searchType != SearchTypes.HousekeepingQuickSearch && searchType != SearchTypes.CityQuickSearch)
						{
							this.travelScreenPreferencesTurnedOff = false;
						}

						this.CurrentState = StateOff;
						this.SuggestedState = StateOn;
						// Example: after ShowNotAllowedState the last type is NotAvailable, so the
						// message is empty and the caption below is just "Search performed with".
						searchPerformedWithMessage = TscPrefTypeString(this.lastTravelScreenPreferencesType);
						break;
				}
			}

			// An empty message gives the bare prefix; otherwise the type name follows after one
			// space.
			this.SearchPerformedWithText = string.IsNullOrEmpty(searchPerformedWithMessage)
											   ? SearchPerformedWith
											   : $"{SearchPerformedWith} {searchPerformedWithMessage}";
		}

		public void ShowNotAllowedState(string errorMessage)
		{
			this.IsTravelScreenPrefsVisible = true;
			this.TravelScreenPrefsNotAllowed = true;
			// Resetting the type makes a later Off/On popup show the bare caption instead of an
			// older type name.
			this.lastTravelScreenPreferencesType = TravelScreenPreferencesType.NotAvailable;
			this.CurrentState = StateOn;
			this.SuggestedState = StateOff;
			this.SearchPerformedWithText = SearchPerformedWith;
			this.TscNotAllowedMessage = TextHelper.ToTitleCase(errorMessage);
		}

		public void SwitchTravelScreenPreferences()
		{
			// The flag becomes true whenever the suggested state is not "On", as after the On/Off
			// variant, which suggests Off. After the Off/On variant it becomes false.
			this.travelScreenPreferencesTurnedOff = !this.UseTravelscreenPreferences;
		}

		/// <summary>
		/// NotAvailable maps to an empty string so the caption falls back to its bare prefix; other
		/// values use the enum name.
		/// </summary>
		private static string TscPrefTypeString(TravelScreenPreferencesType tscType) =>
			tscType == TravelScreenPreferencesType.NotAvailable ? string.Empty : tscType.ToString();

		/// <summary>
		/// Keeps subscribers out of serialization of this object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		public virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first means a subscriber removed on another thread after the
			// check cannot lead to a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (!(handler is null))
			{
				handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
