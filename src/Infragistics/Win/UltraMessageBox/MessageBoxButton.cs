/*
 * Models one dialog button: its type, its display text, and a size derived from a measured text
 * size. The constructor resolves the text from localized resources. If that gives nothing, it uses
 * a process-wide dictionary that is built once from User32.dll's string table, or from the enum
 * names if that load throws. SetTextSize must be called before ButtonSize is first read. The first
 * non-minimum size is cached, so later SetTextSize calls no longer change it.
 * DialogResultFromButtonType maps a button type to its DialogResult.
 */
using System; 
using System.Windows.Forms;
using Infragistics.Shared;
using System.Collections.Generic;
using System.Windows.Forms.Layout;
using System.Text;
using System.Drawing;
using Infragistics.Win;

namespace Infragistics.Win.UltraMessageBox
{
	internal class MessageBoxButton : DisposableObject
	{
		#region Member Variables

		/// <summary>
		/// Static, so it is filled on first use and then shared by every button in the process.
		/// </summary>
		private static Dictionary<MessageBoxButtonType, string> commandButtonSystemStrings = null;

		private AccessibleObject accessibleObjectInstance = null;
		/// <summary>
		/// May be null; ButtonSize then skips the touch-mode adjustment.
		/// </summary>
		UltraMessageBoxInfo messageBoxInfo;
		private Size buttonSize = Size.Empty;
		private string text = String.Empty;
		private Size textSize = Size.Empty;
		private MessageBoxButtonType type = MessageBoxButtonType.OK;

		#endregion Member Variables	

		#region Constructors

		internal MessageBoxButton(MessageBoxButtonType type, UltraMessageBoxInfo info)
		{
			this.type = type;
			this.text = GetButtonText(type);
			this.messageBoxInfo = info;
		}

		#endregion Constructors	

		#region OnDispose

		/// <summary>
		/// Called when [dispose].
		/// </summary>
		protected override void OnDispose()
		{
			if (this.accessibleObjectInstance != null)
				this.accessibleObjectInstance = null;

		}

		#endregion OnDispose

		#region Properties

		#region Private

		/// <summary>
		/// Resolves the button text globally for the application.
		/// </summary>
		private static Dictionary<MessageBoxButtonType, string> CommandButtonSystemStrings
		{
			get
			{
				if (MessageBoxButton.commandButtonSystemStrings == null)
				{
					MessageBoxButton.commandButtonSystemStrings = RetrieveOSButtonStringsDictionary();
				}

				return MessageBoxButton.commandButtonSystemStrings;
			}
		}

		#endregion

		#region Internal

		internal AccessibleObject AccessibleObjectInstance
		{
			get
			{
				return this.accessibleObjectInstance;
			}
			set
			{
				this.accessibleObjectInstance = value;
			}
		}

		internal Size ButtonSize
		{
			get
			{
				if (this.buttonSize.IsEmpty == false)
					return this.buttonSize;

				// Example: with padding 5, text 40x15 gives max(50,89) by max(25,26) = 89x26, and
				// text 100x20 gives 110x30.
				if (textSize.IsEmpty == false)
				{
					int width = Math.Max(
						this.textSize.Width + MessageBoxMetrics.ButtonArea_ButtonTextPadding*2,
						MessageBoxMetrics.ButtonArea_MinimumButtonWidth);

                    int height = Math.Max(
                        this.textSize.Height + MessageBoxMetrics.ButtonArea_ButtonTextPadding * 2,
						MessageBoxMetrics.ButtonArea_MinimumButtonHeight);

					this.buttonSize = new Size(width, height);
                    // The touch-adjusted size is the value cached in buttonSize, so the adjustment
                    // runs only once per button.
                    this.buttonSize = this.messageBoxInfo != null && messageBoxInfo.HasManager ?
                        messageBoxInfo.Manager.AdjustForTouchMode(buttonSize, messageBoxInfo) : buttonSize;

					return this.buttonSize;
				}

				// the control was null, likely.
				return new Size(MessageBoxMetrics.ButtonArea_MinimumButtonWidth,
					MessageBoxMetrics.ButtonArea_MinimumButtonHeight);
			}
		}

		internal string Text
		{
			get { return this.text; }
		}

		internal MessageBoxButtonType Type
		{
			get { return this.type; }
		}

		#endregion

		#endregion Properties

		#region Internal Methods

		#region DialogResultFromButtonType

		internal static DialogResult DialogResultFromButtonType(MessageBoxButtonType type)
		{
			switch (type)
			{
				case MessageBoxButtonType.OK:
					return DialogResult.OK;
				case MessageBoxButtonType.CANCEL:
					return DialogResult.Cancel;
				case MessageBoxButtonType.ABORT:
					return DialogResult.Abort;
				case MessageBoxButtonType.RETRY:
					return DialogResult.Retry;
				case MessageBoxButtonType.IGNORE:
					return DialogResult.Ignore;
				case MessageBoxButtonType.YES:
					return DialogResult.Yes;
				case MessageBoxButtonType.NO:
					return DialogResult.No;
			}

			// HELP, and any other unmapped value, yields None.
			return DialogResult.None;
		}

		#endregion DialogResultFromButtonType

		#region GetButtonText
		internal static string GetButtonText(MessageBoxButtonType buttonType, bool stripMnemonics)
		{
			string buttonText = String.Empty;

			switch (buttonType)
			{
				case MessageBoxButtonType.OK:
					buttonText = SR.GetString("MessageBoxButtonOK");
					break;
				case MessageBoxButtonType.CANCEL:
					buttonText = SR.GetString("MessageBoxButtonCancel");
					break;
				case MessageBoxButtonType.ABORT:
					buttonText = SR.GetString("MessageBoxButtonAbort");
					break;
				case MessageBoxButtonType.RETRY:
					buttonText = SR.GetString("MessageBoxButtonRetry");
					break;
				case MessageBoxButtonType.IGNORE:
					buttonText = SR.GetString("MessageBoxButtonIgnore");
					break;
				case MessageBoxButtonType.YES:
					buttonText = SR.GetString("MessageBoxButtonYes");
					break;
				case MessageBoxButtonType.NO:
					buttonText = SR.GetString("MessageBoxButtonNo");
					break;
				case MessageBoxButtonType.HELP:
					buttonText = SR.GetString("MessageBoxButtonHelp");
					break;
			}

			// If we were unable to resolve the button from the localized resources,
			// use the OS button strings.
			//
			if (String.IsNullOrEmpty(buttonText))
			{
				buttonText = MessageBoxButton.CommandButtonSystemStrings[buttonType];
			}

			// The constructor passes false, so Text keeps any mnemonic markers.
			if (stripMnemonics)
			{
				buttonText = Utilities.StripMnemonics(buttonText);
			}

			return buttonText;
		}
		#endregion GetButtonText

		#region RetrieveOSButtonStringsDictionary

		/// <summary>
		/// Used by the constructor; it keeps mnemonics.
		/// </summary>
		private static string GetButtonText(MessageBoxButtonType buttonType)
		{
			return GetButtonText(buttonType, false);
		}


		private static Dictionary<MessageBoxButtonType, string> RetrieveOSButtonStringsDictionary()
		{
			Dictionary<MessageBoxButtonType, string> dictionary = new Dictionary<MessageBoxButtonType, string>();

			try
			{
				// One buffer of capacity 256 is reused; LoadStringApi rewrites it for each button
				// type.
				StringBuilder builder = new StringBuilder(256);

				// Load the library into memory.
				//
				// A good reference is at: 
				// http://msdn2.microsoft.com/en-us/library/ms997100.aspx
				//
				IntPtr moduleHandle = NativeWindowMethods.LoadLibraryApi(Environment.SystemDirectory + "\\User32.dll");

				// Each enum member's numeric value is used as the string resource ID.
				foreach (MessageBoxButtonType buttonType in Enum.GetValues(typeof(MessageBoxButtonType)))
				{
                    // The following request the string from the module's resource table
                    NativeWindowMethods.LoadStringApi(moduleHandle, (uint)buttonType, builder, builder.Capacity);

					dictionary[buttonType] = builder.ToString();
				}
			}
			catch
			{
				#region Fallback

				// If we can't get them from the native DLL, fall to hard coded (translateable) strings.
				//
				foreach (MessageBoxButtonType buttonType in Enum.GetValues(typeof(MessageBoxButtonType)))
				{
					// An exception at any point rewrites every entry with the enum member's name,
					// such as "CANCEL", replacing strings already loaded.
					dictionary[buttonType] = Enum.GetName(typeof(MessageBoxButtonType), buttonType);
				}

				#endregion Fallback
			}

			return dictionary;
		}

		#endregion RetrieveOSButtonStringsDictionary

		#region SetTextSize

		internal void SetTextSize(Size size)
		{
			// The buttonSize cache is not cleared, so this only matters before the first
			// non-minimum ButtonSize read.
			this.textSize = size;
		}

		#endregion SetTextSize

		#endregion Internal Methods	
	}
}
