using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>The strings of an IME composition (their GCS_ flags of the Windows IME API).</summary>
	public enum CompositionType
	{
		/// <summary>The reading string of the composition.</summary>
		ReadingString = 0x0001,
		/// <summary>The composition string being typed.</summary>
		CompositionString = 0x0008,
		/// <summary>The committed result string.</summary>
		ResultString = 0x0800
	}

	/// <summary>How a clause of an IME composition stands.</summary>
	public enum IMETextStyle
	{
		/// <summary>No IME text.</summary>
		None,
		/// <summary>Typed but not converted yet (input, target not converted, input error).</summary>
		IMENotConverted,
		/// <summary>Converted (converted, target converted, or committed).</summary>
		IMEConverted
	}

	/// <summary>A clause of an IME composition: its text and how it stands.</summary>
	public class ClauseInfo
	{
		private readonly string clauseText;
		private readonly IMETextStyle textStyle;

		/// <summary>Creates the clause.</summary>
		public ClauseInfo(string clauseText, IMETextStyle textStyle)
		{
			this.clauseText = clauseText ?? string.Empty;
			this.textStyle = textStyle;
		}

		/// <summary>The text of the clause.</summary>
		public string ClauseText { get { return this.clauseText; } }

		/// <summary>How the clause stands.</summary>
		public IMETextStyle TextStyle { get { return this.textStyle; } }
	}

	/// <summary>
	/// The input context of a window's IME (imm32): the composition strings and clauses of a
	/// WM_IME_COMPOSITION, the cursor position, completing or cancelling the composition and its font.
	/// Released when disposed; <see cref="IsValid"/> is false when the window has no input context.
	/// </summary>
	public class InputMethodContext : IDisposable
	{
		private const int GCS_COMPREADSTR = 0x0001, GCS_COMPSTR = 0x0008, GCS_COMPATTR = 0x0010, GCS_COMPCLAUSE = 0x0020,
			GCS_CURSORPOS = 0x0080, GCS_RESULTSTR = 0x0800, GCS_RESULTCLAUSE = 0x1000;
		private const int NI_COMPOSITIONSTR = 0x0015, CPS_COMPLETE = 0x0001, CPS_CANCEL = 0x0004;
		private const byte ATTR_INPUT = 0, ATTR_TARGET_CONVERTED = 1, ATTR_CONVERTED = 2;

		private IntPtr hwnd;
		private IntPtr himc;

		/// <summary>Gets the input context of the window.</summary>
		public InputMethodContext(IWin32Window window)
		{
			this.hwnd = window != null ? window.Handle : IntPtr.Zero;
			try
			{
				this.himc = this.hwnd != IntPtr.Zero ? ImmGetContext(this.hwnd) : IntPtr.Zero;
			}
			catch (DllNotFoundException)
			{
				this.himc = IntPtr.Zero;
			}
			catch (EntryPointNotFoundException)
			{
				this.himc = IntPtr.Zero;
			}
		}

		/// <summary>True if the window has an input context.</summary>
		public bool IsValid { get { return this.himc != IntPtr.Zero; } }

		/// <summary>The input context handle.</summary>
		protected IntPtr HIMC { get { return this.himc; } }

		/// <summary>The window handle.</summary>
		protected IntPtr HWnd { get { return this.hwnd; } }

		/// <summary>One string of the composition, or null when the IME has none.</summary>
		public string GetCompositionString(CompositionType type)
		{
			return this.ReadString((int)type);
		}

		/// <summary>
		/// The strings a WM_IME_COMPOSITION reports (flags: its lParam) -- null for those it does not
		/// report -- and the clauses: those of the composition string when there is one, otherwise those
		/// of the result string (converted).
		/// </summary>
		public void GetCompositionStrings(int flags, out string readingString, out string compositionString, out string resultString, out ClauseInfo[] clauses)
		{
			readingString = (flags & GCS_COMPREADSTR) != 0 ? this.ReadString(GCS_COMPREADSTR) : null;
			compositionString = (flags & GCS_COMPSTR) != 0 ? this.ReadString(GCS_COMPSTR) : null;
			resultString = (flags & GCS_RESULTSTR) != 0 ? this.ReadString(GCS_RESULTSTR) : null;

			List<ClauseInfo> list = new List<ClauseInfo>();
			if (!string.IsNullOrEmpty(compositionString))
			{
				byte[] attributes = (flags & GCS_COMPATTR) != 0 ? this.ReadBytes(GCS_COMPATTR) : null;
				int[] bounds = (flags & GCS_COMPCLAUSE) != 0 ? this.ReadInts(GCS_COMPCLAUSE) : null;
				AddClauses(list, compositionString, bounds, attributes);
			}
			else if (!string.IsNullOrEmpty(resultString))
			{
				int[] bounds = (flags & GCS_RESULTCLAUSE) != 0 ? this.ReadInts(GCS_RESULTCLAUSE) : null;
				AddClauses(list, resultString, bounds, null);
			}
			clauses = list.ToArray();
		}

		private static void AddClauses(List<ClauseInfo> list, string text, int[] bounds, byte[] attributes)
		{
			if (bounds == null || bounds.Length < 2)
				bounds = new int[] { 0, text.Length };
			for (int i = 0; i + 1 < bounds.Length; i++)
			{
				int start = Math.Max(0, Math.Min(bounds[i], text.Length));
				int end = Math.Max(start, Math.Min(bounds[i + 1], text.Length));
				if (end == start)
					continue;
				IMETextStyle style = IMETextStyle.IMEConverted;
				if (attributes != null && start < attributes.Length)
				{
					byte attr = attributes[start];
					style = attr == ATTR_CONVERTED || attr == ATTR_TARGET_CONVERTED ? IMETextStyle.IMEConverted : IMETextStyle.IMENotConverted;
				}
				list.Add(new ClauseInfo(text.Substring(start, end - start), style));
			}
		}

		/// <summary>The cursor position in the composition string.</summary>
		public int GetCursorPosition()
		{
			return this.IsValid ? Math.Max(0, ImmGetCompositionStringW(this.himc, GCS_CURSORPOS, null, 0) & 0xffff) : 0;
		}

		/// <summary>Completes (true) or cancels (false) the composition; true if the IME did.</summary>
		public bool CompleteComposition(bool complete)
		{
			return this.IsValid && ImmNotifyIME(this.himc, NI_COMPOSITIONSTR, complete ? CPS_COMPLETE : CPS_CANCEL, 0);
		}

		/// <summary>Sets the font the IME shows the composition in.</summary>
		public bool SetCompositionFont(Font font)
		{
			if (!this.IsValid || font == null)
				return false;
			LOGFONT logFont = new LOGFONT();
			font.ToLogFont(logFont);
			return ImmSetCompositionFontW(this.himc, logFont);
		}

		/// <summary>
		/// Passes a mouse operation on the composition to the IME window (the IME's
		/// "MSIMEMouseOperation" message): <paramref name="mouseOperation"/> carries the character
		/// offset in the composition (high word) and the buttons down (low word). Returns the
		/// IME's answer, or zero when the IME does not take mouse operations.
		/// </summary>
		public IntPtr SendMouseMessageToIMEWindow(IntPtr mouseOperation)
		{
			if (!this.IsValid)
				return IntPtr.Zero;

			IntPtr imeWindow = ImmGetDefaultIMEWnd(this.hwnd);
			int message = RegisterWindowMessage("MSIMEMouseOperation");
			if (imeWindow == IntPtr.Zero || message == 0)
				return IntPtr.Zero;

			return SendMessage(imeWindow, message, mouseOperation, this.himc);
		}

		private string ReadString(int index)
		{
			byte[] bytes = this.ReadBytes(index);
			return bytes == null ? null : System.Text.Encoding.Unicode.GetString(bytes);
		}

		private int[] ReadInts(int index)
		{
			byte[] bytes = this.ReadBytes(index);
			if (bytes == null)
				return null;
			int[] values = new int[bytes.Length / 4];
			Buffer.BlockCopy(bytes, 0, values, 0, values.Length * 4);
			return values;
		}

		private byte[] ReadBytes(int index)
		{
			if (!this.IsValid)
				return null;
			int size = ImmGetCompositionStringW(this.himc, index, null, 0);
			if (size < 0)
				return null;
			byte[] buffer = new byte[size];
			if (size > 0)
				ImmGetCompositionStringW(this.himc, index, buffer, size);
			return buffer;
		}

		/// <summary>Releases the input context.</summary>
		public void Dispose()
		{
			if (this.himc != IntPtr.Zero)
			{
				try { ImmReleaseContext(this.hwnd, this.himc); }
				catch (DllNotFoundException) { }
				this.himc = IntPtr.Zero;
			}
			GC.SuppressFinalize(this);
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class LOGFONT
		{
			public int lfHeight, lfWidth, lfEscapement, lfOrientation, lfWeight;
			public byte lfItalic, lfUnderline, lfStrikeOut, lfCharSet, lfOutPrecision, lfClipPrecision, lfQuality, lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName;
		}

		[DllImport("imm32.dll")]
		private static extern IntPtr ImmGetContext(IntPtr hWnd);
		[DllImport("imm32.dll")]
		private static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr hIMC);
		[DllImport("imm32.dll", CharSet = CharSet.Unicode)]
		private static extern int ImmGetCompositionStringW(IntPtr hIMC, int dwIndex, byte[] lpBuf, int dwBufLen);
		[DllImport("imm32.dll")]
		private static extern bool ImmNotifyIME(IntPtr hIMC, int dwAction, int dwIndex, int dwValue);
		[DllImport("imm32.dll", CharSet = CharSet.Unicode)]
		private static extern bool ImmSetCompositionFontW(IntPtr hIMC, LOGFONT lplf);
		[DllImport("imm32.dll")]
		private static extern IntPtr ImmGetDefaultIMEWnd(IntPtr hWnd);
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		private static extern int RegisterWindowMessage(string lpString);
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
	}
}
