namespace Fenvato.Marketplace.Client.App.Converters
{
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using System.Drawing;

	using Fenvato.Smartpoint.Marketplace.Core.Viewmodels;
	using Fenvato.Marketplace.Client.App.LocalResources;
	using Fenvato.Marketplace.Client.App.Extensions;

	/// <summary>
	/// Converts the package state to correspondent image
	/// </summary>
	/// <seealso cref="System.Windows.Data.IValueConverter" />
	public class ConverterPackageStateForImage : IValueConverter
	{
		/// <summary>
		/// Convert the package state.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="targetType">Type of the target.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The value must be a boxed DownloadStates; any other type, or null, makes this cast
			// throw.
			DownloadStates bindingState = (DownloadStates)value;
			// A null bitmap from GetBitmapResource comes back from ToBitmapImage as null, so the
			// bound image shows nothing.
			return GetBitmapResource(bindingState).ToBitmapImage();
		}

		/// <summary>
		/// Returns the value unchanged.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="targetType">Type of the target.</param>
		/// <param name="parameter">The parameter.</param>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// This hands back whatever it is given and does not map an image back to a state.
			return value;
		}

		/// <summary>
		/// Maps each state to a resource bitmap. States without an icon, and any value not listed,
		/// return null.
		/// </summary>
		private Bitmap GetBitmapResource(DownloadStates state)
		{
			switch (state)
			{
				case DownloadStates.DownloadCancelled:
					return null;
				case DownloadStates.DownloadErrorConnection:
					return MainWindowRes.IMG_DOWNLOADSTATUS_ERROR;
				case DownloadStates.DownloadErrorGeneric:
					return MainWindowRes.IMG_DOWNLOADSTATUS_ERROR;
				case DownloadStates.DownloadInProgress:
					return MainWindowRes.IMG_DOWNLOADSTATUS_DOWNLOADING;
				case DownloadStates.DownloadSuccess:
					return MainWindowRes.IMG_DOWNLOADSTATUS_SUCCESS;
				case DownloadStates.IdleError:
					return null;
				case DownloadStates.IdleNotDownloaded:
					return MainWindowRes.IMG_DOWNLOADSTATUS_ERROR;
				case DownloadStates.IdleUpdateAvailable:
					return null;
				case DownloadStates.IdleUpToDate:
					return null;
				default:
					return null;
			}
		}
	}
}
