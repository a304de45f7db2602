/*
 * Four internal wrappers sit around private gdi32 imports and are the only way other code reaches
 * them. Three of the wrappers rethrow a missing entry point as DllNotFoundException, so callers
 * need one catch for both an absent library and an absent function. DeleteObjectApi instead
 * returns false in both cases. The structs mirror native layouts field by field, so their
 * declaration order fixes the marshaled offsets.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Documents.Excel
{
	// The Windows GDI calls that read the metrics of the font selected into a device context (gdi32 SelectObject,
	// DeleteObject, GetTextMetricsW, GetOutlineTextMetricsW) with the TEXTMETRICW and OUTLINETEXTMETRICW layouts of the
	// Windows API. Where gdi32 or its functions are not there (Mono maps the library but not these functions) the calls
	// throw DllNotFoundException, on which the provider measures with the managed font metrics instead; deleting a font
	// handle then does nothing (none was made by gdi32).
	internal static class NativeWindowMethods
	{
		/// <summary>
		/// Sequential layout places fields in declaration order. The Unicode charset marshals the
		/// four char fields as two-byte WCHARs, matching what GetTextMetricsW writes. Reordering or
		/// dropping a field would shift every later value.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
		internal struct TEXTMETRIC
		{
			public int tmHeight;
			public int tmAscent;
			public int tmDescent;
			public int tmInternalLeading;
			public int tmExternalLeading;
			public int tmAveCharWidth;
			public int tmMaxCharWidth;
			public int tmWeight;
			public int tmOverhang;
			public int tmDigitizedAspectX;
			public int tmDigitizedAspectY;
			public char tmFirstChar;
			public char tmLastChar;
			public char tmDefaultChar;
			public char tmBreakChar;
			public byte tmItalic;
			public byte tmUnderlined;
			public byte tmStruckOut;
			public byte tmPitchAndFamily;
			public byte tmCharSet;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct PANOSE
		{
			public byte bFamilyType;
			public byte bSerifStyle;
			public byte bWeight;
			public byte bProportion;
			public byte bContrast;
			public byte bStrokeVariation;
			public byte bArmStyle;
			public byte bLetterform;
			public byte bMidline;
			public byte bXHeight;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[StructLayout( LayoutKind.Sequential )]
		internal struct POINT
		{
			public int x;
			public int y;
		}

		/// <summary>
		/// TEXTMETRIC is embedded by value, so its Unicode layout decides the offset of otmFiller
		/// and of every field after it.
		/// </summary>
		[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
		internal struct OUTLINETEXTMETRIC
		{
			public uint otmSize;
			public TEXTMETRIC otmTextMetrics;
			public byte otmFiller;
			public PANOSE otmPanoseNumber;
			public uint otmfsSelection;
			public uint otmfsType;
			public int otmsCharSlopeRise;
			public int otmsCharSlopeRun;
			public int otmItalicAngle;
			public uint otmEMSquare;
			public int otmAscent;
			public int otmDescent;
			public uint otmLineGap;
			public uint otmsCapEmHeight;
			public uint otmsXHeight;
			public RECT otmrcFontBox;
			public int otmMacAscent;
			public int otmMacDescent;
			public uint otmMacLineGap;
			public uint otmusMinimumPPEM;
			public POINT otmptSubscriptSize;
			public POINT otmptSubscriptOffset;
			public POINT otmptSuperscriptSize;
			public POINT otmptSuperscriptOffset;
			public uint otmsStrikeoutSize;
			public int otmsStrikeoutPosition;
			public int otmsUnderscoreSize;
			public int otmsUnderscorePosition;
			/// <summary>
			/// These four fields are pointer-sized, so the structure is larger in a 64-bit process.
			/// That is why the size passed to GDI is measured at run time rather than fixed.
			/// </summary>
			public IntPtr otmpFamilyName;
			public IntPtr otmpFaceName;
			public IntPtr otmpStyleName;
			public IntPtr otmpFullName;
		}

		/// <summary>
		/// The raw imports stay private; callers use the Api wrappers, which handle a missing
		/// library or entry point.
		/// </summary>
		[DllImport( "gdi32.dll", EntryPoint = "SelectObject" )]
		private static extern IntPtr SelectObject( IntPtr hdc, IntPtr hgdiobj );

		[DllImport( "gdi32.dll", EntryPoint = "DeleteObject" )]
		[return: MarshalAs( UnmanagedType.Bool )]
		private static extern bool DeleteObject( IntPtr hObject );

		[DllImport( "gdi32.dll", EntryPoint = "GetTextMetricsW", CharSet = CharSet.Unicode )]
		[return: MarshalAs( UnmanagedType.Bool )]
		private static extern bool GetTextMetrics( IntPtr hdc, out TEXTMETRIC lptm );

		[DllImport( "gdi32.dll", EntryPoint = "GetOutlineTextMetricsW", CharSet = CharSet.Unicode )]
		private static extern uint GetOutlineTextMetrics( IntPtr hdc, uint cbData, ref OUTLINETEXTMETRIC lpOTM );

		[SecurityCritical]
		internal static IntPtr SelectObjectApi( IntPtr hdc, IntPtr hgdiobj )
		{
			try
			{
				return SelectObject( hdc, hgdiobj );
			}
			catch ( EntryPointNotFoundException e )
			{
				// The original exception is kept as the inner one, so the caller still has the
				// missing entry point's message and stack.
				throw new DllNotFoundException( e.Message, e );
			}
		}

		[SecurityCritical]
		internal static bool DeleteObjectApi( IntPtr hObject )
		{
			try
			{
				return DeleteObject( hObject );
			}
			catch ( EntryPointNotFoundException )
			{
				// Returning false, as a failed deletion would, lets callers release a handle
				// without guarding the call.
				return false;
			}
			catch ( DllNotFoundException )
			{
				return false;
			}
		}

		[SecurityCritical]
		internal static bool GetTextMetricsApi( IntPtr hdc, out TEXTMETRIC lptm )
		{
			try
			{
				return GetTextMetrics( hdc, out lptm );
			}
			catch ( EntryPointNotFoundException e )
			{
				throw new DllNotFoundException( e.Message, e );
			}
		}

		/// <summary>
		/// Reads the outline metrics of the selected TrueType font; a font without them gives zeros.
		/// </summary>
		[SecurityCritical]
		internal static bool GetOutlineTextMetricsApi( IntPtr hdc, out OUTLINETEXTMETRIC lpOTM )
		{
			// A zeroed struct is made before the call because the out parameter must be set on
			// every path, and passing it by ref needs a value.
			lpOTM = new OUTLINETEXTMETRIC();
			uint size = (uint)Marshal.SizeOf( typeof( OUTLINETEXTMETRIC ) );
			// otmSize and cbData both carry the marshaled size measured just above.
			lpOTM.otmSize = size;

			try
			{
				// A zero return means failure; any other value becomes true.
				return GetOutlineTextMetrics( hdc, size, ref lpOTM ) != 0;
			}
			catch ( EntryPointNotFoundException e )
			{
				throw new DllNotFoundException( e.Message, e );
			}
		}
	}
}
