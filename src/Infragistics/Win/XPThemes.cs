using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Microsoft.Win32;

namespace Infragistics.Win
{
	/// <summary>
	/// The operating system's visual styles (themes): whether they can be used and are on, the
	/// themed item of each control class the elements draw with, and the theme API the items call.
	/// Themes are supported only on Windows XP and later with the theme library present; elsewhere
	/// every element draws itself without them.
	/// </summary>
	public static class XPThemes
	{
		#region Private members

		private static bool? themesSupported;
		private static bool useVisualStyleRenderer;
		private static bool hookedSystemEvents;
		private static EventHandler themeChanged;

		private static ThemedButton button;
		private static ThemedScrollBar scrollBar;
		private static ThemedTab tab;
		private static ThemedToolbar toolBar;
		private static ThemedExplorer explorer;
		private static ThemedEdit edit;
		private static ThemedWindow window;
		private static ThemedTreeView treeView;
		private static ThemedSpinButton spinButton;
		private static ThemedStatusBar statusBar;
		private static ThemedTrackBar trackBar;
		private static ThemedProgressBar progressBar;
		private static ThemedComboBox comboBox;
		private static ThemedListView listView;

		#endregion //Private members

		#region Support and state

		/// <summary>
		/// True on Windows XP and later when the theme library can be loaded.
		/// </summary>
		public static bool ThemesSupported
		{
			get
			{
				if (themesSupported == null)
				{
					bool supported = false;
					OperatingSystem os = Environment.OSVersion;
					if (os.Platform == PlatformID.Win32NT && os.Version >= new Version(5, 1))
					{
						try
						{
							NativeWindowMethods.IsThemeActive();
							supported = true;
						}
						catch (Exception)
						{
							supported = false;
						}
					}
					themesSupported = supported;
				}
				return themesSupported.Value;
			}
		}

		/// <summary>
		/// True to draw themed items through the framework's visual style renderer instead of the
		/// theme API.
		/// </summary>
		public static bool UseVisualStyleRenderer
		{
			get { return useVisualStyleRenderer; }
			set
			{
				if (value != useVisualStyleRenderer)
				{
					useVisualStyleRenderer = value;
					OnThemeChanged();
				}
			}
		}

		/// <summary>True if the user has a theme on.</summary>
		public static bool IsThemeActive
		{
			get
			{
				if (!ThemesSupported)
					return false;
				try
				{
					return NativeWindowMethods.IsThemeActive();
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>True if the application draws with the theme.</summary>
		public static bool IsAppThemed
		{
			get
			{
				if (!ThemesSupported)
					return false;
				try
				{
					return NativeWindowMethods.IsAppThemed();
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		/// <summary>True if a theme is on and the application draws with it.</summary>
		public static bool IsAppThemeActive
		{
			get { return IsThemeActive && IsAppThemed; }
		}

		/// <summary>True if the application lets the theme draw its controls.</summary>
		public static bool AppControlsThemeThemed
		{
			get { return ThemesSupported && (Application.VisualStyleState & VisualStyleState.ClientAreaEnabled) != 0; }
		}

		/// <summary>True if the application lets the theme draw the non-client areas (captions, frames).</summary>
		public static bool NonClientAreaThemed
		{
			get { return ThemesSupported && (Application.VisualStyleState & VisualStyleState.NonClientAreaEnabled) != 0; }
		}

		/// <summary>The size of a window's sizing border.</summary>
		public static Size FrameBorderSize
		{
			get { return SystemInformation.FrameBorderSize; }
		}

		/// <summary>The colour scheme name of the current theme (NormalColor, HomeStead, Metallic, ...), or an empty string.</summary>
		public static string CurrentMsThemeName
		{
			get
			{
				if (!IsThemeActive)
					return string.Empty;
				try
				{
					StringBuilder fileName = new StringBuilder(260);
					StringBuilder colorName = new StringBuilder(260);
					if (NativeWindowMethods.GetCurrentThemeName(fileName, fileName.Capacity, colorName, colorName.Capacity, null, 0) != 0)
						return string.Empty;
					return colorName.ToString();
				}
				catch (Exception)
				{
					return string.Empty;
				}
			}
		}

		/// <summary>Fired when the theme or its use changes; the themed items drop their theme handles first.</summary>
		public static event EventHandler ThemeChanged
		{
			add
			{
				HookSystemEvents();
				themeChanged += value;
			}
			remove
			{
				themeChanged -= value;
			}
		}

		private static void HookSystemEvents()
		{
			if (hookedSystemEvents)
				return;
			hookedSystemEvents = true;
			try
			{
				SystemEvents.UserPreferenceChanged += OnUserPreferenceChanged;
			}
			catch (Exception)
			{
			}
		}

		private static void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			if (e.Category == UserPreferenceCategory.VisualStyle || e.Category == UserPreferenceCategory.Color)
				OnThemeChanged();
		}

		private static void OnThemeChanged()
		{
			ThemeItemBase[] items = { button, scrollBar, tab, toolBar, explorer, edit, window, treeView, spinButton, statusBar, trackBar, progressBar, comboBox, listView };
			foreach (ThemeItemBase item in items)
			{
				if (item != null)
					item.ResetThemeHandle();
			}
			EventHandler handler = themeChanged;
			if (handler != null)
				handler(null, EventArgs.Empty);
		}

		/// <summary>The system button state that draws an element's button state.</summary>
		public static ButtonState ButtonStateFromElementButtonState(UIElementButtonState buttonState, bool flatMode)
		{
			ButtonState state = ButtonState.Normal;
			if ((buttonState & UIElementButtonState.MouseDownAndOver) == UIElementButtonState.MouseDownAndOver)
				state |= ButtonState.Pushed;
			if ((buttonState & (UIElementButtonState.StateButtonDown | UIElementButtonState.Checked | UIElementButtonState.Indeterminate)) != 0)
				state |= ButtonState.Checked;
			if ((buttonState & (UIElementButtonState.Inactive | UIElementButtonState.Disabled)) != 0)
				state |= ButtonState.Inactive;
			if (flatMode)
				state |= ButtonState.Flat;
			return state;
		}

		#endregion //Support and state

		#region Themed items

		/// <summary>Buttons, check boxes and radio buttons.</summary>
		public static ThemedButton Button { get { return button ?? (button = new ThemedButton()); } }
		/// <summary>Scroll bars.</summary>
		public static ThemedScrollBar ScrollBar { get { return scrollBar ?? (scrollBar = new ThemedScrollBar()); } }
		/// <summary>Tabs and tab pages.</summary>
		public static ThemedTab Tab { get { return tab ?? (tab = new ThemedTab()); } }
		/// <summary>Toolbar buttons.</summary>
		public static ThemedToolbar ToolBar { get { return toolBar ?? (toolBar = new ThemedToolbar()); } }
		/// <summary>Explorer bar groups and buttons.</summary>
		public static ThemedExplorer Explorer { get { return explorer ?? (explorer = new ThemedExplorer()); } }
		/// <summary>Edit areas.</summary>
		public static ThemedEdit Edit { get { return edit ?? (edit = new ThemedEdit()); } }
		/// <summary>Window captions, frames and caption buttons.</summary>
		public static ThemedWindow Window { get { return window ?? (window = new ThemedWindow()); } }
		/// <summary>Tree views.</summary>
		public static ThemedTreeView TreeView { get { return treeView ?? (treeView = new ThemedTreeView()); } }
		/// <summary>Spin buttons.</summary>
		public static ThemedSpinButton SpinButton { get { return spinButton ?? (spinButton = new ThemedSpinButton()); } }
		/// <summary>Status bars.</summary>
		public static ThemedStatusBar StatusBar { get { return statusBar ?? (statusBar = new ThemedStatusBar()); } }
		/// <summary>Track bars.</summary>
		public static ThemedTrackBar TrackBar { get { return trackBar ?? (trackBar = new ThemedTrackBar()); } }
		/// <summary>Progress bars.</summary>
		public static ThemedProgressBar ProgressBar { get { return progressBar ?? (progressBar = new ThemedProgressBar()); } }
		/// <summary>Combo box buttons.</summary>
		public static ThemedComboBox ComboBox { get { return comboBox ?? (comboBox = new ThemedComboBox()); } }
		/// <summary>List views.</summary>
		public static ThemedListView ListView { get { return listView ?? (listView = new ThemedListView()); } }

		#endregion //Themed items

		#region NativeWindowMethods

		/// <summary>The theme (uxtheme), GDI and module API the themed items call.</summary>
		public static class NativeWindowMethods
		{
			[StructLayout(LayoutKind.Sequential)]
			public struct RECT
			{
				public int left;
				public int top;
				public int right;
				public int bottom;

				public RECT(int left, int top, int right, int bottom)
				{
					this.left = left;
					this.top = top;
					this.right = right;
					this.bottom = bottom;
				}

				public RECT(Rectangle rect) : this(rect.Left, rect.Top, rect.Right, rect.Bottom)
				{
				}
			}

			[StructLayout(LayoutKind.Sequential)]
			public struct SIZE
			{
				public int Width;
				public int Height;
			}

			[StructLayout(LayoutKind.Sequential)]
			public struct BITMAP
			{
				public int bmType;
				public int bmWidth;
				public int bmHeight;
				public int bmWidthBytes;
				public short bmPlanes;
				public short bmBitsPixel;
				public IntPtr bmBits;
			}

			/// <summary>THEMESIZE of the theme API.</summary>
			public enum ThemeSize
			{
				TS_MIN = 0,
				TS_TRUE = 1,
				TS_DRAW = 2
			}

			/// <summary>The DT_ flags of DrawText.</summary>
			[Flags]
			public enum TextFlags : uint
			{
				DT_TOP = 0x00000000,
				DT_LEFT = 0x00000000,
				DT_CENTER = 0x00000001,
				DT_RIGHT = 0x00000002,
				DT_VCENTER = 0x00000004,
				DT_BOTTOM = 0x00000008,
				DT_WORDBREAK = 0x00000010,
				DT_SINGLELINE = 0x00000020,
				DT_EXPANDTABS = 0x00000040,
				DT_NOCLIP = 0x00000100,
				DT_CALCRECT = 0x00000400,
				DT_NOPREFIX = 0x00000800,
				DT_PATH_ELLIPSIS = 0x00004000,
				DT_END_ELLIPSIS = 0x00008000,
				DT_WORD_ELLIPSIS = 0x00040000
			}

			/// <summary>The BF_ flags of DrawEdge.</summary>
			[Flags]
			public enum BorderFlags : uint
			{
				BF_LEFT = 0x0001,
				BF_TOP = 0x0002,
				BF_RIGHT = 0x0004,
				BF_BOTTOM = 0x0008,
				BF_TOPLEFT = BF_TOP | BF_LEFT,
				BF_TOPRIGHT = BF_TOP | BF_RIGHT,
				BF_BOTTOMLEFT = BF_BOTTOM | BF_LEFT,
				BF_BOTTOMRIGHT = BF_BOTTOM | BF_RIGHT,
				BF_RECT = BF_LEFT | BF_TOP | BF_RIGHT | BF_BOTTOM,
				BF_DIAGONAL = 0x0010,
				BF_MIDDLE = 0x0800,
				BF_SOFT = 0x1000,
				BF_ADJUST = 0x2000,
				BF_FLAT = 0x4000,
				BF_MONO = 0x8000
			}

			/// <summary>The BDR_ and EDGE_ values of DrawEdge.</summary>
			[Flags]
			public enum BorderEdge : uint
			{
				BDR_RAISEDOUTER = 0x0001,
				BDR_SUNKENOUTER = 0x0002,
				BDR_RAISEDINNER = 0x0004,
				BDR_SUNKENINNER = 0x0008,
				BDR_OUTER = BDR_RAISEDOUTER | BDR_SUNKENOUTER,
				BDR_INNER = BDR_RAISEDINNER | BDR_SUNKENINNER,
				BDR_RAISED = BDR_RAISEDOUTER | BDR_RAISEDINNER,
				BDR_SUNKEN = BDR_SUNKENOUTER | BDR_SUNKENINNER,
				EDGE_RAISED = BDR_RAISEDOUTER | BDR_RAISEDINNER,
				EDGE_SUNKEN = BDR_SUNKENOUTER | BDR_SUNKENINNER,
				EDGE_ETCHED = BDR_SUNKENOUTER | BDR_RAISEDINNER,
				EDGE_BUMP = BDR_RAISEDOUTER | BDR_SUNKENINNER
			}

			/// <summary>The parts of the EXPLORERBAR theme class, and the item parts the shell style names.</summary>
			public enum EXPLORERBAR_CLASSPARTS
			{
				EBP_HEADERBACKGROUND = 1,
				EBP_HEADERCLOSE = 2,
				EBP_HEADERPIN = 3,
				EBP_IEBARMENU = 4,
				EBP_NORMALGROUPBACKGROUND = 5,
				EBP_NORMALGROUPCOLLAPSE = 6,
				EBP_NORMALGROUPEXPAND = 7,
				EBP_NORMALGROUPHEAD = 8,
				EBP_SPECIALGROUPBACKGROUND = 9,
				EBP_SPECIALGROUPCOLLAPSE = 10,
				EBP_SPECIALGROUPEXPAND = 11,
				EBP_SPECIALGROUPHEAD = 12,
				EBP_NORMALITEM = 13,
				EBP_SPECIALITEM = 14
			}

			/// <summary>The IMAGE_ types of LoadImage.</summary>
			public enum ResourceImageType : uint
			{
				IMAGE_BITMAP = 0,
				IMAGE_ICON = 1,
				IMAGE_CURSOR = 2
			}

			/// <summary>The LR_ options of LoadImage.</summary>
			[Flags]
			public enum LoadImageOptions : uint
			{
				DEFAULTCOLOR = 0x0000,
				CREATEDIBSECTION = 0x2000
			}

			[DllImport("uxtheme.dll")]
			[return: MarshalAs(UnmanagedType.Bool)]
			public static extern bool IsThemeActive();

			[DllImport("uxtheme.dll")]
			[return: MarshalAs(UnmanagedType.Bool)]
			public static extern bool IsAppThemed();

			[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
			public static extern IntPtr OpenThemeData(IntPtr hwnd, string classList);

			[DllImport("uxtheme.dll")]
			public static extern int CloseThemeData(IntPtr hTheme);

			[DllImport("uxtheme.dll")]
			public static extern int DrawThemeBackground(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT rect, ref RECT clipRect);

			[DllImport("uxtheme.dll")]
			public static extern int DrawThemeEdge(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT destRect, uint edge, uint flags, ref RECT contentRect);

			[DllImport("uxtheme.dll")]
			public static extern int GetThemeBackgroundContentRect(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT boundingRect, ref RECT contentRect);

			[DllImport("uxtheme.dll")]
			public static extern int GetThemeBackgroundExtent(IntPtr hTheme, IntPtr hdc, int partId, int stateId, ref RECT contentRect, ref RECT extentRect);

			[DllImport("uxtheme.dll")]
			public static extern int GetThemePartSize(IntPtr hTheme, IntPtr hdc, int partId, int stateId, IntPtr rect, ThemeSize themeSize, ref SIZE size);

			[DllImport("uxtheme.dll")]
			public static extern int GetThemeColor(IntPtr hTheme, int partId, int stateId, int propId, ref int color);

			[DllImport("uxtheme.dll")]
			public static extern int GetThemeSysColor(IntPtr hTheme, int colorId);

			[DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
			public static extern int GetCurrentThemeName(StringBuilder themeFileName, int maxNameChars, StringBuilder colorBuff, int maxColorChars, StringBuilder sizeBuff, int maxSizeChars);

			[DllImport("gdi32.dll")]
			public static extern int SaveDC(IntPtr hdc);

			[DllImport("gdi32.dll")]
			[return: MarshalAs(UnmanagedType.Bool)]
			public static extern bool RestoreDC(IntPtr hdc, int savedDC);

			[DllImport("gdi32.dll")]
			public static extern int ExcludeClipRect(IntPtr hdc, int left, int top, int right, int bottom);

			[DllImport("gdi32.dll")]
			public static extern uint GetLayout(IntPtr hdc);

			[DllImport("gdi32.dll")]
			public static extern uint SetLayout(IntPtr hdc, uint layout);

			[DllImport("gdi32.dll", EntryPoint = "GetObject")]
			public static extern int GetBitmap(IntPtr hObject, int size, ref BITMAP bitmap);

			[DllImport("user32.dll", CharSet = CharSet.Unicode)]
			public static extern IntPtr LoadImage(IntPtr hInstance, string name, ResourceImageType type, int cx, int cy, LoadImageOptions load);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
			public static extern IntPtr LoadLibraryEx(string fileName, IntPtr file, int flags);

			[DllImport("kernel32.dll")]
			[return: MarshalAs(UnmanagedType.Bool)]
			public static extern bool FreeLibrary(IntPtr hModule);

			[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
			public static extern IntPtr FindResource(IntPtr hModule, IntPtr name, string type);

			[DllImport("kernel32.dll")]
			public static extern int SizeofResource(IntPtr hModule, IntPtr hResInfo);

			[DllImport("kernel32.dll")]
			public static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);
		}

		#endregion //NativeWindowMethods
	}
}
