/*
 * Runs keyboard key tips for a toolbars manager: it builds a tip value for each provider in a
 * container, matches typed characters against those values, activates the chosen provider and,
 * when that provider opens a child container, moves down a level. The current container, its tips
 * and its reserved tips are saved on parallel stacks in ShowKeyTipsInContainer and restored in
 * BackUpToParentContainer, so Esc can return one level at a time. CreateKeyTipsForContainer
 * assigns values in a fixed order: explicit values, then mnemonics, captions and generated
 * letters, then drops unassigned tips, removes duplicates and prefixes, and finally appends
 * reserved tips. Reserved tips come from main menu bar mnemonics when the ribbon reserves them and
 * the menu bar is hidden. A timer delays the first display after it is started.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using Infragistics.Shared;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Tied to one starting container and one toolbars manager; it is active exactly while a
	/// current container is set.
	/// </summary>
	internal class KeyTipManager
	{
		#region Member Variables

		/// <summary>
		/// Null means no key tips are showing; IsActive tests this field.
		/// </summary>
		private IKeyTipContainer currentKeyTipContainer;
		/// <summary>
		/// Read through CurrentKeyTips, which creates it on demand; it is set to null whenever a
		/// level is rebuilt so a fresh collection is started.
		/// </summary>
		private KeyTipCollection currentKeyTips;
		/// <summary>
		/// Re-entrancy guard: while the levels are being unwound, a nested HideKeyTips call returns
		/// without touching the stacks.
		/// </summary>
		private bool isHiding;
		private KeyTipForm keyTipForm;
		/// <summary>
		/// Uppercased characters typed so far at the current level; reset to empty each time a
		/// level is shown.
		/// </summary>
		private string currentKeyTipValue = string.Empty;
		/// <summary>
		/// These stacks are pushed together in ShowKeyTipsInContainer; parent containers, parent
		/// tips and parent reserved tips are also popped together, so their counts must stay equal.
		/// </summary>
		private Stack parentContainers;
		private Stack parentKeyTips;
		private IKeyTipContainer startingKeyTipContainer;
		private UltraToolbarsManager toolbarsManager;
		/// <summary>
		/// The provider picked by typing, kept until its activation returns so
		/// ShowKeyTipsAfterProviderActivate can look for a replacement in the rebuilt tips.
		/// </summary>
		private IKeyTipProvider providerPendingActivation;
		private Timer showKeyTipsTimer;
		/// <summary>
		/// Set after a timer-driven show; the next TryHideKeyTips call consumes it and does nothing
		/// else.
		/// </summary>
		private bool ignoreNextHiding;
		/// <summary>
		/// Reserved tips for the current level only; IsReserved checks characters against these, so
		/// the assignment passes never generate values that begin with them.
		/// </summary>
		private KeyTipCollection reservedKeyTips;
		private Stack parentReservedKeyTips;
		/// <summary>
		/// The full value the user completed at this level; it ends the key sequence shown in the
		/// reserved tooltip title.
		/// </summary>
		private string currentActivateKeyTip;
		/// <summary>
		/// Pushed alongside the parent stacks and read only to build the tooltip title; ShowKeyTips
		/// clears it.
		/// </summary>
		private Stack activatedKeyTips;
		private bool displayingToolTip;

		#endregion

		#region Constructor

		/// <summary>
		/// Nothing is shown until ShowKeyTips, ShowKeyTipsAfterDelay or ProcessKeyDuringPendingShow
		/// is called.
		/// </summary>
		public KeyTipManager(IKeyTipContainer startingKeyTipContainer, UltraToolbarsManager toolbarsManager)
		{
			this.startingKeyTipContainer = startingKeyTipContainer;
			this.toolbarsManager = toolbarsManager;
		}

		#endregion //Constructor

		#region Methods

		#region Private/Internal

		/// <summary>
		/// Runs after ResolveConflicts, so reserved values keep their single character and are
		/// never given a numeric suffix; the collection is sorted again afterwards.
		/// </summary>
		private void AddInReservedKeyTips()
		{
			if (this.reservedKeyTips != null && this.reservedKeyTips.Count > 0)
			{
				foreach (KeyTip keyTip in this.reservedKeyTips)
				{
					this.CurrentKeyTips.Add(keyTip);
				}
				this.CurrentKeyTips.Sort();
			}
		}

		/// <summary>
		/// Disposes the tips of the level being left and restores the previous level. With no
		/// parent left, everything is set to null, which makes IsActive false and ends the
		/// HideKeyTips loop.
		/// </summary>
		private void BackUpToParentContainer(bool deactivateCurrentContainer)
		{
			if (deactivateCurrentContainer)
			{
				this.currentKeyTipContainer.Deactivate();
			}

			// Dispose old key tips.
			this.DisposeCurrentKeyTips();

			// Set to parent container (or null).
			if (this.parentContainers != null && this.parentContainers.Count > 0)
			{
				this.currentKeyTipContainer = (IKeyTipContainer)this.ParentContainers.Pop();
				this.currentKeyTips = (KeyTipCollection)this.ParentKeyTips.Pop();
				this.reservedKeyTips = (KeyTipCollection)this.ParentReservedKeyTips.Pop();
			}
			else
			{
				this.currentKeyTips = null;
				this.currentKeyTipContainer = null;
				this.reservedKeyTips = null;
			}
		}

		/// <summary>
		/// Audible feedback for a rejected key, used only when the caller asks for it.
		/// </summary>
		private static void Beep()
		{
			NativeWindowMethods.MessageBeepApi(0);
		}

		/// <summary>
		/// Stops a pending delayed show; it never creates the timer.
		/// </summary>
		private void CancelPendingShow()
		{
			if (this.showKeyTipsTimer != null && this.showKeyTipsTimer.Enabled)
			{
				this.showKeyTipsTimer.Enabled = false;
			}
		}

		/// <summary>
		/// The form is disposed and cleared, so the next show builds a new KeyTipForm.
		/// </summary>
		private void CloseKeyTipForm()
		{
			if (this.keyTipForm != null)
			{
				this.keyTipForm.Close();
				this.keyTipForm.Dispose();
				this.keyTipForm = null;
			}
		}

		/// <summary>
		/// Reserved tips are generated first so IsReserved already applies in every assignment
		/// pass. Each pass fills only tips whose Value is still null, so an earlier pass wins: a
		/// provider with an explicit value "H" keeps it even if its mnemonic is 'O'.
		/// </summary>
		private void CreateKeyTipsForContainer(IKeyTipContainer container)
		{
			Ribbon ribbon = container as Ribbon;
			if (ribbon != null)
				this.GenerateReservedKeyTips(ribbon);

			IKeyTipProvider[] providers = container.GetKeyTipProviders();
			for (int i = 0; i < providers.Length; i++)
			{
				IKeyTipProvider provider = providers[i];
				this.CurrentKeyTips.Add(new KeyTip(this, provider));
			}

			// A container that reuses parent tips copies values from the level below it in the
			// stack, and no new values are generated for it.
			if (container.ReuseParentKeyTips)
			{
				this.ReuseKeyTipsInParent();
			}
			else
			{
				this.InitializeKeyTipsUsingKeyTips();

				if (this.toolbarsManager.AutoGenerateKeyTipsResolved)
				{
					this.InitializeKeyTipsUsingMnemonics();
					this.InitializeKeyTipsUsingCaptions();
					this.InitializeRemainingKeyTips();
				}
			}

			// Unassigned tips are dropped first because ResolveConflicts calls StartsWith on every
			// value and would fail on null.
			this.RemoveInvalidKeyTips();

			this.ResolveConflicts();

			this.AddInReservedKeyTips();
		}

		/// <summary>
		/// Centres the tooltip over the ribbon area in screen coordinates: a ribbon at X=100 that
		/// is 800 wide and a tip 200 wide gives X = 100 + (800 - 200) / 2 = 400. The flag is set
		/// only when the ribbon's element is a RibbonAreaUIElement.
		/// </summary>
		private void DisplayReservedMnemonicToolTip()
		{
			this.HideReservedMnemonicToolTip();

			this.toolbarsManager.InitializeToolTip(this.toolbarsManager.Ribbon.ReservedKeyTipToolTipTextResolved, this.GetReservedKeyTipToolTipTitle(), true);
			this.toolbarsManager.ToolTip.DisplayShadow = true;

			RibbonAreaUIElement ribbonArea = this.toolbarsManager.Ribbon.UIElement as RibbonAreaUIElement;
			if (ribbonArea != null)
			{
				Rectangle rectRibbon = ribbonArea.Control.RectangleToScreen(ribbonArea.Rect);
				Size toolTipSize = this.toolbarsManager.ToolTip.CalcRequiredSize();
				Rectangle location = new Rectangle(rectRibbon.X + (rectRibbon.Width - toolTipSize.Width) / 2, rectRibbon.Y + (rectRibbon.Height - toolTipSize.Height) / 2, toolTipSize.Width, toolTipSize.Height);
				this.toolbarsManager.ToolTip.Show(location, false);
				this.displayingToolTip = true;
			}
		}

		/// <summary>
		/// Disposes each tip but leaves the collection reference as it is; callers replace it or
		/// set it to null.
		/// </summary>
		private void DisposeCurrentKeyTips()
		{
			if (this.currentKeyTips != null)
			{
				foreach (KeyTip keyTip in this.currentKeyTips)
				{
					keyTip.Dispose();
				}
			}
		}

		/// <summary>
		/// Acts only for the manager's own ribbon when the main menu bar exists but is hidden and
		/// ReserveMenuBarKeyTips is set. Each menu bar tool with a mnemonic gets a tip whose value
		/// is that single character. If no tool has one, reservedKeyTips stays null, which
		/// IsReserved treats as nothing reserved.
		/// </summary>
		private void GenerateReservedKeyTips(Ribbon ribbon)
		{
			if (this.toolbarsManager.MainMenuBar == null ||
				this.toolbarsManager.MainMenuBar.VisibleResolved ||
				this.toolbarsManager.HasRibbon == false ||
				this.toolbarsManager.Ribbon != ribbon ||
				ribbon.ReserveMenuBarKeyTips == false)
				return;

			foreach (ToolBase tool in this.toolbarsManager.MainMenuBar.Tools)
			{
				char mnemnonic = Utilities.GetFirstMnemonicChar(tool.CaptionResolved);

				if (mnemnonic != '\0')
				{
					if (this.reservedKeyTips == null)
						this.reservedKeyTips = new KeyTipCollection(this);

					KeyTip keyTip = new KeyTip(this, new ReservedMnemonicKeyTipProvider(tool, mnemnonic, this));
					keyTip.Value = mnemnonic.ToString();
					this.reservedKeyTips.Add(keyTip);
				}
			}

			if (this.reservedKeyTips != null)
				this.reservedKeyTips.Sort();
		}

		/// <summary>
		/// Builds the resolved title, then the prefix and separator, then each activated key and
		/// finally the current one. The Stack is enumerated from its most recent push downward.
		/// </summary>
		private string GetReservedKeyTipToolTipTitle()
		{
			StringBuilder builder = new StringBuilder(this.toolbarsManager.Ribbon.ReservedKeyTipToolTipTitleResolved);
			string separator = SR.GetString("ReservedKeyTipSequenceSeparator");
			
			// Append sequence to build message like "Key Sequence: T D X"
			builder.Append(SR.GetString("ReservedKeyTipSequencePrefix") + separator);
			foreach (string key in this.ActivatedKeyTips)
			{
				builder.AppendFormat(" {0}{1}", key, separator);
			}
			builder.AppendFormat(" {0}{1}", this.currentActivateKeyTip, separator);
			return builder.ToString();
		}

		/// <summary>
		/// Returns the highest letter that is not reserved: if only 'Z' is reserved the result is
		/// 'Y'. It returns '\0' when all 26 are reserved.
		/// </summary>
		private char GetNonReservedChar()
		{
			// Use 'Z' through 'A' when generating auto chars.

			for (char c = 'Z'; c >= 'A'; c--)
			{
				if (this.IsReserved(c) == false)
					return c;
			}

			return '\0';
		}

		/// <summary>
		/// Keeps at most two letters or digits from the provider's prefix and skips reserved
		/// characters only until the first one is kept. With F reserved, "FX9" gives "X9", and
		/// "ABCD" gives "AB". A null prefix gives an empty string.
		/// </summary>
		private string GetValidAutoGeneratePrefix(IKeyTipProvider provider)
		{
			string prefix = provider.AutoGeneratePrefix;
			string value = string.Empty;

			if (prefix != null)
			{
				char[] chars = prefix.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					char c = chars[i];
					if (value.Length == 0 && this.IsReserved(c))
						continue;

					if (value.Length == 2)
						break;

					if (IsValidKeyTipChar(c))
						value += c;
				}
			}

			return value;
		}

		/// <summary>
		/// Pops every level, deactivating each container if asked, then closes the form. A pending
		/// delayed show is cancelled even when a hide is already in progress.
		/// </summary>
		private void HideKeyTips(bool deactivateParentContainers)
		{
			this.CancelPendingShow();

			if (this.isHiding)
				return;

			this.isHiding = true;

			while (this.currentKeyTipContainer != null)
				this.BackUpToParentContainer(deactivateParentContainers);

			this.CloseKeyTipForm();

			this.isHiding = false;
		}

		/// <summary>
		/// The flag is cleared even when the tooltip is not visible.
		/// </summary>
		private void HideReservedMnemonicToolTip()
		{
			this.displayingToolTip = false;
			if (this.toolbarsManager.ToolTip.IsVisible)
				this.toolbarsManager.ToolTip.Hide();
		}

		/// <summary>
		/// Two phases: it first collects unassigned tips that have a caption, then gives each one
		/// the prefix plus the first caption character that no assigned value starts with. With "P"
		/// taken, "Paste" rejects "P" and takes "A" if nothing starts with A. Tips assigned earlier
		/// in this loop count as taken.
		/// </summary>
		private void InitializeKeyTipsUsingCaptions()
		{
			// Collect key tips that have a caption.

			KeyTipCollection list = new KeyTipCollection(this);
			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];
				if (keyTip.Value != null)
					continue;

				string caption = keyTip.Provider.Caption;
				if (caption == null || caption.Length == 0)
					continue;

				list.Add(keyTip);
			}

			// Assign from caption.

			for (int i = 0; i < list.Count; i++)
			{
				KeyTip keyTip = list[i];
				string prefix = this.GetValidAutoGeneratePrefix(keyTip.Provider);
				string saveValue = string.Empty;
				string caption = keyTip.Provider.Caption;

				int j = 0;
				while (j < caption.Length)
				{
					char c = caption[j++];
					if (IsValidKeyTipChar(c) && this.IsReserved(c) == false)
					{
						// Uppercased so it compares equal to the uppercased text that ProcessKey
						// builds.
						string testValue = (prefix + c).ToUpper(CultureInfo.CurrentCulture);

						if (saveValue.Length == 0)
							saveValue = testValue;

						// Ensure value is unique.

						bool uniqueKeyTip = true;
						foreach (KeyTip item in this.CurrentKeyTips)
						{
							if (item.Value != null && item.Value.StartsWith(testValue))
							{
								uniqueKeyTip = false;
								break;
							}
						}

						if (uniqueKeyTip)
						{
							keyTip.Value = testValue;
							break;
						}
					}
				}

				// Falls back to the first candidate even if it clashes, leaving ResolveConflicts
				// to number it, or to the bare prefix if no caption character was usable.
				if (keyTip.Value == null)
				{
					// Could not use a unique character from the caption, so resort back to possible non-unique result.

					if (saveValue.Length == 0)
						keyTip.Value = prefix;
					else
						keyTip.Value = saveValue;
				}
			}
		}

		
		/// <summary>
		/// Takes the provider's own value as given and rejects it only when its first character is
		/// reserved.
		/// </summary>
		private void InitializeKeyTipsUsingKeyTips()
		{
			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];
				if (keyTip.Value != null)
					continue;

				string keyTipValue = keyTip.Provider.KeyTipValue;
				if (keyTipValue != null && keyTipValue.Length != 0 && this.IsReserved(keyTipValue[0]) == false)
				{
					keyTip.Value = keyTipValue;
				}
			}
		}

		
		/// <summary>
		/// The value is the prefix plus the mnemonic, with no uniqueness check here; duplicates are
		/// left for ResolveConflicts. A '\0' mnemonic fails IsLetterOrDigit and is skipped.
		/// </summary>
		private void InitializeKeyTipsUsingMnemonics()
		{
			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];
				if (keyTip.Value != null)
					continue;

				string prefix = this.GetValidAutoGeneratePrefix(keyTip.Provider);
				char mnemonic = keyTip.Provider.Mnemonic;
				if (IsValidKeyTipChar(mnemonic) && this.IsReserved(mnemonic) == false)
					keyTip.Value = prefix + mnemonic;
			}
		}

		/// <summary>
		/// Quick access toolbar tools stay null here, so RemoveInvalidKeyTips drops them. Providers
		/// without a prefix all get the same letter: three such tips all get "Z", which
		/// ResolveConflicts turns into "Z1", "Z2" and "Z3".
		/// </summary>
		private void InitializeRemainingKeyTips()
		{
			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];
				if (keyTip.Value != null)
					continue;

				// Don't generate key tips when in the quick access toolbar.
				ToolBase toolbase = keyTip.Provider as ToolBase;
				if (toolbase != null && toolbase.IsOnQat)
					continue;

				string prefix = this.GetValidAutoGeneratePrefix(keyTip.Provider);
				if (prefix.Length == 0)
				{
					char c = this.GetNonReservedChar();
					if (c != '\0')
						prefix = c.ToString();
				}

				keyTip.Value = prefix;
			}
		}

		/// <summary>
		/// Uses char.IsLetterOrDigit, so letters outside A to Z and digits also qualify.
		/// </summary>
		private static bool IsValidKeyTipChar(char c)
		{
			return char.IsLetterOrDigit(c);
		}

		private void RemoveInvalidKeyTips()
		{
			// Take out all uninitialized key tips.

			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];
				if (keyTip.Value == null)
				{
					// Decrementing i keeps the loop on the element that moves into the removed
					// slot.
					this.CurrentKeyTips.RemoveAt(i--);
					continue;
				}
			}
		}

		/// <summary>
		/// Repeats until a full pass changes nothing: it sorts, then scans neighbouring pairs from
		/// startIndex. A run of equal values gets 1-based indexes appended; a value that is a
		/// prefix of its neighbour gets "1" appended. After each change it sorts again. This relies
		/// on Sort placing equal values and prefixes next to each other, and every change makes a
		/// value longer.
		/// </summary>
		private void ResolveConflicts()
		{
			// clone key tip collection to avoid reference issues with the original key tip collection, which must be intact
			KeyTipCollection cloneCollection = this.CurrentKeyTips.Clone();
			bool modified;
			int startIndex = 0;
			do
			{
				modified = false;
				cloneCollection.Sort();
				List<KeyTip> duplicates = null;

				for (int j = startIndex; j < cloneCollection.Count - 1; j++)
				{
					KeyTip keyTip1 = cloneCollection[j];
					KeyTip keyTip2 = cloneCollection[j + 1];

					if (keyTip1.Value == keyTip2.Value)
					{
						// Two or more key tips have duplicate values.

						// Initialize a list to store the key tips with that value.
						if (duplicates == null)
							duplicates = new List<KeyTip>();
						else
							duplicates.Clear();

						duplicates.Add(keyTip1);
						duplicates.Add(keyTip2);
						// Moves past the pair just recorded so the inner loop collects any further
						// equal values.
						j += 2;

						// We check the other tools in the list for the same values
						// as the current tool, and store them in the list.
						for (; j < cloneCollection.Count; j++)
						{
							KeyTip keyTipCurrent = cloneCollection[j];
							if (keyTipCurrent.Value != keyTip1.Value)
								break;
							duplicates.Add(keyTipCurrent);
						}

						// We have the duplicate key tips stored in the list. Now iterate throught
						// the list and append the index to each duplicate value. This will ensure
						// uniqueness.

						// Count is used to compute width of index (i.e max value)
						int itemCount = duplicates.Count - 1;
						// length of index is equal to number of digits in max value
						int indexLength = itemCount.ToString(CultureInfo.CurrentCulture).Length;						
						// create a format string for padding
						string paddingFormat = new string('0', indexLength);
						for (int index = 0; index < duplicates.Count; index++)
						{									
							KeyTip keyTipDuplicate = duplicates[index];
							itemCount = index + 1;
							// pad the index value with zeroes
							string paddedIndex = itemCount.ToString(paddingFormat, CultureInfo.CurrentCulture);
							// Trims an index that is wider than the format to its last digits:
							// with ten duplicates, index 10 becomes "0", so the values are A1 to
							// A9 and A0.
							if (paddedIndex.Length > indexLength)
								paddedIndex = paddedIndex.Substring(paddedIndex.Length - indexLength);
							keyTipDuplicate.Value = keyTipDuplicate.Value + paddedIndex;
						}

						modified = true;
						break;
					}

					if (keyTip2.Value.StartsWith(keyTip1.Value))
					{
						int itemCount = 1;
						keyTip1.Value = keyTip1.Value + itemCount.ToString(CultureInfo.CurrentCulture);
						modified = true;
						break;
					}

					// Pairs before this point are known to be clean, so the next pass resumes
					// here.
					startIndex = j + 1;
				}

			} while (modified);
		}

		/// <summary>
		/// Copies the value of the tip for the same provider from the level just pushed by
		/// ShowKeyTipsInContainer; tips without a match stay null and are removed later.
		/// </summary>
		private void ReuseKeyTipsInParent()
		{
			if (this.parentKeyTips == null || this.parentKeyTips.Count == 0)
				return;

			KeyTipCollection parent = this.parentKeyTips.Peek() as KeyTipCollection;
			if (parent == null)
				return;

			// If a key tip was defined, try to use previous defintion.

			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip current = this.CurrentKeyTips[i];
				if (current.Value != null)
					continue;

				KeyTip match = parent.Search(current.Provider);
				if (match != null)
				{
					current.Value = match.Value;
				}
			}
		}

		/// <summary>
		/// Shows the child container's tips, then, if a provider is still pending, looks it up in
		/// the new tips and activates whatever provider the search returns when it is a different
		/// object, skipping the existence check.
		/// </summary>
		private void ShowKeyTipsAfterProviderActivate(IKeyTipContainer nextContainer)
		{
			if (nextContainer != null)
			{
				this.ShowKeyTipsInContainer(nextContainer);

				if (this.providerPendingActivation != null)
				{
					IKeyTipProvider provider = this.CurrentKeyTips.Search(this.providerPendingActivation).Provider;
					
					if (provider != null && provider != this.providerPendingActivation)
					{
						// For the case where activating a key tip replaces an
						// existing tool, i.e. merge, delete or insert a tool,
						// the provider will have changed.

						this.providerPendingActivation = provider;
						this.ActivateKeyTipProvider(provider, false);
					}
				}
			}
		}

		private void ShowKeyTipsInContainer(IKeyTipContainer container)
		{
			ShowKeyTipsInContainer(container, true);
		}

		/// <summary>
		/// Switching to a different container pushes the current level onto all four stacks so it
		/// can be restored. Showing the same container again rebuilds it in place without a push.
		/// </summary>
		private void ShowKeyTipsInContainer(IKeyTipContainer container, bool showKeyTipWindow)
		{
			if (this.currentKeyTipContainer != null)
			{
				if (this.currentKeyTipContainer != container)
				{
					this.ParentContainers.Push(this.currentKeyTipContainer);
					this.ParentKeyTips.Push(this.currentKeyTips);
					this.ParentReservedKeyTips.Push(this.reservedKeyTips);
					this.ActivatedKeyTips.Push(this.currentActivateKeyTip);
				}

				// Cleared even for the same container, so CreateKeyTipsForContainer starts from an
				// empty collection; the pushed collections themselves are kept on the stack.
				this.currentKeyTips = null;
				this.reservedKeyTips = null;
				this.currentActivateKeyTip = null;
			}

			this.currentKeyTipContainer = container;

			this.CreateKeyTipsForContainer(this.currentKeyTipContainer);
			this.ShowKeyTipsInCurrentContainer(showKeyTipWindow);
		}

		private void ShowKeyTipsInCurrentContainer()
		{
			ShowKeyTipsInCurrentContainer(true);
		}

		/// <summary>
		/// With showKeyTipWindow false the tips exist and keys can match them, but no form is
		/// shown. The form is created once and refreshed on later shows.
		/// </summary>
		private void ShowKeyTipsInCurrentContainer(bool showKeyTipWindow)
		{
			this.currentKeyTipValue = string.Empty;

			if (!showKeyTipWindow)
				return;
			if (this.keyTipForm == null)
			{
				this.keyTipForm = new KeyTipForm(this);
			}
			else
			{
				this.keyTipForm.RefreshVisibleKeyTips();
			}

			this.keyTipForm.Show();
		}

		#endregion

		#region Public

		/// <summary>
		/// Ignores a provider that is not among the current tips.
		/// </summary>
		public void ActivateKeyTipProvider(IKeyTipProvider provider)
		{
			this.ActivateKeyTipProvider(provider, true);
		}

		/// <summary>
		/// The next container is read before Activate runs. When there is none, all levels are
		/// hidden before activation. Succeeded moves into the next container, Failed hides
		/// everything, and Delay subscribes a handler that finishes the step when the provider
		/// raises ActivationDelayComplete.
		/// </summary>
		public void ActivateKeyTipProvider(IKeyTipProvider provider, bool verifyProviderExists)
		{
			if (verifyProviderExists && this.CurrentKeyTips.Search(provider) == null)
				return;

			IKeyTipContainer nextContainer = provider.GetContainer();

			if (this.keyTipForm != null)
				this.keyTipForm.Hide();

			if (nextContainer == null)
				this.HideKeyTips(provider.DeactivateParentContainersOnActivate);

			IKeyTipProviderWithDelay providerWithDelay = provider as IKeyTipProviderWithDelay;
			KeyTipActivationResult result;
			if (providerWithDelay != null)
				result = providerWithDelay.ActivateWithPotentialDelay();
			else
				result = provider.Activate() ? KeyTipActivationResult.Succeeded : KeyTipActivationResult.Failed;

			// Cleared only if the activated provider is the pending one.
			if (provider == this.providerPendingActivation)
				this.providerPendingActivation = null;

			switch (result)
			{
				case KeyTipActivationResult.Succeeded:
					this.ShowKeyTipsAfterProviderActivate(nextContainer);
					break;

				case KeyTipActivationResult.Failed:
					this.HideKeyTips(provider.DeactivateParentContainersOnActivate);
					break;

				case KeyTipActivationResult.Delay:
					providerWithDelay.ActivationDelayComplete += new EventHandler(this.keyTipProviderWithDelay_ActivationDelayComplete);
					break;
			}
		}

		
		/// <summary>
		/// Hides all levels without deactivating their containers.
		/// </summary>
		public void HideKeyTips()
		{
			this.HideKeyTips(false);
		}

		/// <summary>
		/// Goes up one level. The parent's saved tips are shown again with the typed text reset, or
		/// the form is closed when no level remains.
		/// </summary>
		public void HideKeyTipsOfCurrentKeyTipContainer(bool deactivateCurrentContainer)
		{
			// Pop from key tip stack.
			this.BackUpToParentContainer(deactivateCurrentContainer);
			
			if (this.currentKeyTipContainer == null)
			{
				this.CloseKeyTipForm();
			}
			else
			{
				// Show parent key tips.
				this.ShowKeyTipsInCurrentContainer();
			}
		}

		/// <summary>
		/// Case-insensitive comparison of the character with each reserved value of the current
		/// level only; false when the level has none.
		/// </summary>
		public bool IsReserved(char c)
		{
			if (this.reservedKeyTips != null)
			{
				foreach (KeyTip ktip in this.reservedKeyTips)
				{
					if (string.Compare(c.ToString(), ktip.Value, true, CultureInfo.CurrentCulture) == 0)
						return true;
				}
			}

			return false;
		}

		
		/// <summary>
		/// Does nothing when inactive. Inside a menu opened through a reserved mnemonic it closes
		/// everything and clears the ribbon's focused item; otherwise it goes up one level and
		/// deactivates that container.
		/// </summary>
		public void ProcessEscKey()
		{
			if (!(this.IsActive))
				return;

			if (this.currentKeyTipContainer is ReservedMnemonicKeyTipProvider)
			{
				this.HideReservedMnemonicToolTip();
				this.HideKeyTips();

				this.toolbarsManager.Ribbon.ClearItemWithFocus();
			}
			else
				this.HideKeyTipsOfCurrentKeyTipContainer(true);
		}

		
		/// <summary>
		/// Public entry point that beeps when a key is rejected.
		/// </summary>
		public void ProcessKey(char charCode)
		{
			this.ProcessKey(charCode, true);
		}

		
		/// <summary>
		/// Rejects Ctrl and any character that is not a letter or digit, then appends the
		/// uppercased key. Disabled tips are skipped. An exact match activates at once; otherwise
		/// the first tip that starts with the text keeps it. With tips "F1", "F2" and "H", typing
		/// 'f' stores "F" and '2' then activates "F2". Returns whether the key was accepted.
		/// </summary>
		private bool ProcessKey(char charCode, bool beepOnFail)
		{
			// Modifiers not allowed when typing a key tip.

			if ((Control.ModifierKeys & Keys.Control) != 0)
			{
				if (beepOnFail)
					KeyTipManager.Beep();

				return false;
			}

			// Ignore invalid key tip chars.

			if (!(IsValidKeyTipChar(charCode)))
			{
				if (beepOnFail)
					KeyTipManager.Beep();

				return false;
			}

			// Test if new key tip will be partial or complete match.

			string testKeyTipValue = this.currentKeyTipValue + charCode;
			testKeyTipValue = testKeyTipValue.ToUpper(CultureInfo.CurrentCulture);

			bool isPartialMatch = false;

			foreach (KeyTip keyTip in this.CurrentKeyTips)
			{
				if (!(keyTip.Provider.IsEnabled))
					continue;

				if (keyTip.Value == testKeyTipValue)
				{
					this.currentActivateKeyTip = testKeyTipValue;
					this.providerPendingActivation = keyTip.Provider;
					this.ActivateKeyTipProvider(providerPendingActivation, false);
					return true;
				}
				
				if (keyTip.Value.StartsWith(testKeyTipValue))
				{
					isPartialMatch = true;
					break;
				}
			}

			if (!(isPartialMatch))
			{
				if (beepOnFail)
					KeyTipManager.Beep();

				return false;
			}

			// If we had a partial match and did not activate inside of above foreach loop, set key tip value.

			this.currentKeyTipValue = testKeyTipValue;
			this.UpdateVisibleKeyTips();

			return true;
		}

		
		/// <summary>
		/// '\0' cancels everything. Otherwise it builds the starting tips without the form and
		/// feeds the key silently. If the key is accepted and a level is still active, the form is
		/// created if needed and shown through UpdateVisibleKeyTips; a rejected key hides
		/// everything.
		/// </summary>
		public bool ProcessKeyDuringPendingShow(char charCode)
		{
			// Show the KeyTips immediately when the user is pressing a valid key,
			// even if the user had just pressed Alt, ignoring the delay that we are supposed to wait.

			if (charCode == '\0')
			{
				this.HideKeyTips();
				return false;
			}

			// Show the Key-tips without showing the Key-tip window. 
			this.ShowKeyTips(false);
			
			// if the key typed is a valid Key-tip, process it and show the window again.
			if (ProcessKey(charCode, false))
			{
				if (this.IsActive)
				{
					if (this.keyTipForm == null)
						this.keyTipForm = new KeyTipForm(this);

					this.UpdateVisibleKeyTips();
				}
				return true;
			}

			HideKeyTips();
			return false;
		}

		/// <summary>
		/// When the ribbon's 2010 application menu is open, the ribbon level is built without the
		/// form and the menu becomes a child level, so Esc returns to the ribbon's tips.
		/// </summary>
		public void ShowKeyTips()
		{
			if (this.ToolbarsManager.Ribbon != null && this.ToolbarsManager.Ribbon.FileMenuStyleResolved == FileMenuStyle.ApplicationMenu2010 &&
				this.ToolbarsManager.Ribbon.ApplicationMenu2010.IsOpen)
			{
				//though we are showing AppMenu popup, we still need to show the Key-tips for the Ribbon. Add a special conditions in KeyTipForm to
				//show different Key-tips for the appMenu apart from the Keytips in the Ribbon

				//We also still want to show the key-tips after the delay so that if the user types a key, it won't wait for the delay.
				ShowKeyTips(false);
				ShowKeyTipsInContainer(this.ToolbarsManager.Ribbon.ApplicationMenu2010);
			}
			else
				this.ShowKeyTips(true);
		}

		/// <summary>
		/// Resets to the starting container: it cancels the timer and clears the current tips and
		/// every stack. When parentContainers exists, a push has already created the other three
		/// stacks.
		/// </summary>
		private void ShowKeyTips(bool showKeyTipWindow)
		{
			this.CancelPendingShow();
			
			// Clear out key tips stack.
			this.currentKeyTips = null;
			if (this.parentContainers != null)
			{
				this.parentContainers.Clear();
				this.parentKeyTips.Clear();
				this.parentReservedKeyTips.Clear();
				this.activatedKeyTips.Clear();
			}
			this.ShowKeyTipsInContainer(startingKeyTipContainer, showKeyTipWindow);
		}

		/// <summary>
		/// Starts the countdown unless it is already running; the tick handler does the showing.
		/// </summary>
		internal void ShowKeyTipsAfterDelay()
		{
			if (!this.ShowKeyTipsTimer.Enabled)
			{
				this.ShowKeyTipsTimer.Start();
			}
		}

		/// <summary>
		/// Returns false and consumes ignoreNextHiding if it was set; otherwise it hides everything
		/// and returns true.
		/// </summary>
		internal bool TryHideKeyTips()
		{
			if (this.ignoreNextHiding == true)
			{
				this.ignoreNextHiding = false;
				return false;
			}

			this.HideKeyTips();
			return true;
		}

		/// <summary>
		/// Hides the form, refreshes it and shows it again so the visible tips match the typed
		/// text; does nothing when no form exists.
		/// </summary>
		internal void UpdateVisibleKeyTips()
		{
			if (this.keyTipForm == null)
				return;

			this.keyTipForm.Visible = false;
			this.keyTipForm.RefreshVisibleKeyTips();
			this.keyTipForm.Show();
		}

		#endregion
		#endregion

		#region Properties

		#region Non-Public

		/// <summary>
		/// Number of saved parent levels; 0 at the starting container or before any push.
		/// </summary>
		public int CurrentContainerLevel
		{
			get
			{
				if (this.parentContainers == null)
					return 0;
				return this.parentContainers.Count;
			}
		}


		public IKeyTipContainer CurrentKeyTipContainer
		{
			get
			{
				return this.currentKeyTipContainer;
			}
		}

		public KeyTipCollection CurrentKeyTips
		{
			get
			{
				if (this.currentKeyTips == null)
				{
					this.currentKeyTips = new KeyTipCollection(this);
				}
				return this.currentKeyTips;
			}
		}


		public string CurrentKeyTipValue
		{
			get
			{
				return this.currentKeyTipValue;
			}
		}

		public bool DisplayingToolTip
		{
			get { return this.displayingToolTip; }
			set { this.displayingToolTip = value; }
		}

		public bool IsActive
		{
			get
			{
				return (this.currentKeyTipContainer != null);
			}
		}

		/// <summary>
		/// True only while the delayed show timer is running.
		/// </summary>
		public bool IsShowPending
		{
			get
			{
				return this.showKeyTipsTimer != null && this.showKeyTipsTimer.Enabled;
			}
		}

		public IKeyTipProvider ProviderPendingActivation
		{
			get { return this.providerPendingActivation; }
		}

		/// <summary>
		/// Created on first use with ShowDelay as its interval and the tick handler attached.
		/// </summary>
		private Timer ShowKeyTipsTimer
		{
			get
			{
				if (this.showKeyTipsTimer == null)
				{
					this.showKeyTipsTimer = Utilities.CreateTimer();
					this.showKeyTipsTimer.Interval = KeyTipManager.ShowDelay;
					this.showKeyTipsTimer.Tick += new EventHandler(OnShowKeyTipsTimerTick);
				}
				return this.showKeyTipsTimer;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.toolbarsManager;
			}
		}

		#region Constants

		/// <summary>
		/// Interval of the delayed show, in milliseconds as used by the Windows Forms Timer.
		/// </summary>
		private const int ShowDelay = 500;

		#endregion

		#region Stacks

		private Stack ActivatedKeyTips
		{
			get
			{
				if (this.activatedKeyTips == null)
					this.activatedKeyTips = new Stack();

				return this.activatedKeyTips;
			}
		}

		private Stack ParentContainers
		{
			get
			{
				if (this.parentContainers == null)
					this.parentContainers = new Stack();
				return this.parentContainers;
			}
		}

		private Stack ParentKeyTips
		{
			get
			{
				if (this.parentKeyTips == null)
					this.parentKeyTips = new Stack();
				return this.parentKeyTips;
			}
		}

		private Stack ParentReservedKeyTips
		{
			get
			{
				if (this.parentReservedKeyTips == null)
					this.parentReservedKeyTips = new Stack();
				return this.parentReservedKeyTips;
			}
		}

		#endregion

		#endregion

		#endregion

		#region Events and Event Handlers

		
		#region OnShowKeyTipsTimerTick

		/// <summary>
		/// Shows the tips only if Shift and Alt are not both held, the tips are not already active
		/// and the form is active. The timer is always disabled afterwards, so each start gives at
		/// most one show.
		/// </summary>
		private void OnShowKeyTipsTimerTick(object sender, EventArgs e)
		{
			bool shiftAltDown = (Control.ModifierKeys & (Keys.Shift | Keys.Alt)) == (Keys.Shift | Keys.Alt);

			if (!shiftAltDown && !(this.IsActive) && this.ToolbarsManager.IsFormActiveInternal)
			{
				this.ShowKeyTips();
				// fix problem of hiding on second Alt key press
				this.ignoreNextHiding = true;
			}

			this.ShowKeyTipsTimer.Enabled = false;
		} 
		#endregion

		/// <summary>
		/// Unsubscribes on the first completion and continues into the provider's container only if
		/// it now returns one; senders of any other type are ignored.
		/// </summary>
		private void keyTipProviderWithDelay_ActivationDelayComplete(object sender, EventArgs e)
		{
			IKeyTipProviderWithDelay provider = sender as IKeyTipProviderWithDelay;
			if (provider == null)
				return;

			provider.ActivationDelayComplete -= new EventHandler(this.keyTipProviderWithDelay_ActivationDelayComplete);

			IKeyTipContainer nextContainer = provider.GetContainer();
			if (nextContainer != null)
				this.ShowKeyTipsAfterProviderActivate(nextContainer);
		}
		#endregion
		#region ReservedMnemonicKeyTipProvider

		/// <summary>
		/// Lets a main menu bar tool appear as a key tip for its mnemonic. A plain tool is clicked
		/// on activation and has no container, so all tips close before the click. A popup tool
		/// instead shows the reserved tooltip and acts as its own container, offering its child
		/// tools' mnemonics as the next level.
		/// </summary>
		private class ReservedMnemonicKeyTipProvider : IKeyTipProvider, IKeyTipContainer
		{
			public ReservedMnemonicKeyTipProvider(ToolBase tool, char mnemonic, KeyTipManager manager)
			{
				this.tool = tool;
				this.keyTipValue = mnemonic.ToString();
				this.manager = manager;
				this.isMenuTool = tool is PopupToolBase;
			}

			#region IKeyTipProvider Members

			/// <summary>
			/// Always reports success, so ActivateKeyTipProvider moves into GetContainer's result.
			/// </summary>
			public bool Activate()
			{
				if (this.isMenuTool)
					manager.DisplayReservedMnemonicToolTip();
				else
					this.tool.OnToolClick();

				return true;
			}

			public ContentAlignment Alignment
			{
				get { return ContentAlignment.TopLeft; }
			}

			public string AutoGeneratePrefix
			{
				get { return null; }
			}

			public string Caption
			{
				get { return null; }
			}

			
			/// <summary>
			/// Popup tools keep the parent containers active; plain tools do not.
			/// </summary>
			public bool DeactivateParentContainersOnActivate
			{
				get
				{
					return !this.isMenuTool;
				}
			}

			/// <summary>
			/// Reference equality only.
			/// </summary>
			public bool Equals(IKeyTipProvider provider)
			{
				return provider == this;
			}

			public IKeyTipContainer GetContainer()
			{
				return this.isMenuTool ? this : null;
			}

			public bool IsEnabled
			{
				get { return this.tool.EnabledResolved; }
			}

			public bool IsVisible
			{
				get { return false; }
			}

			public string KeyTipValue
			{
				get { return this.keyTipValue; }
			}

			public Point Location
			{
				get { return Point.Empty; }
			}

			public char Mnemonic
			{
				get { return '\0'; }
			}

			public Control OwningControl
			{
				get { return this.manager.ToolbarsManager.Ribbon.RibbonContainer; }
			}

			#endregion

			#region IKeyTipContainer Members

			public void Deactivate() { }

			/// <summary>
			/// Only popup tools have children. Each child ToolBase with a mnemonic gets a new
			/// reserved provider, so nested popups can be entered in turn; children without one are
			/// omitted.
			/// </summary>
			public IKeyTipProvider[] GetKeyTipProviders()
			{
				if (!(this.isMenuTool))
					return new IKeyTipProvider[] { };

				List<IKeyTipProvider> providers = new List<IKeyTipProvider>();
				IKeyTipProvider[] originalProviders = ((IKeyTipContainer)this.tool).GetKeyTipProviders();
				for (int i = 0; i < originalProviders.Length; i++)
				{
					IKeyTipProvider keyTipProvider = originalProviders[i];
					ToolBase keyTipTool = keyTipProvider as ToolBase;
					if (keyTipTool != null)
					{
						char mnemnonic = Utilities.GetFirstMnemonicChar(keyTipTool.CaptionResolved);

						if (mnemnonic != '\0')
						{
							providers.Add(new ReservedMnemonicKeyTipProvider(keyTipTool, mnemnonic, this.manager));
						}
					}
				}

				return providers.ToArray();
			}

			/// <summary>
			/// False, so the explicit-value pass gives each child its mnemonic; reserved tips are
			/// generated only for a Ribbon, so nothing is reserved at these levels.
			/// </summary>
			public bool ReuseParentKeyTips
			{
				get { return false; }
			} 
			#endregion

			#region Private instance members

			private ToolBase tool;
			private bool isMenuTool;
			private string keyTipValue;
			private KeyTipManager manager;

			#endregion
		} 
		#endregion
	}
}
