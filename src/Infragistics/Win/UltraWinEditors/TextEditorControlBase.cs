using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.Touch;

namespace Infragistics.Win.UltraWinEditors
{
		/// <summary>
		/// Base class for the text based editor controls.
		/// </summary>
		[DefaultBindingProperty("Text")]
		[DesignerSerializer("Infragistics.Win.UltraWinEditors.TextEditorControlBaseCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public abstract class TextEditorControlBase : EditorButtonControlBase, IProvidesEmbeddableEditor, ISupportInitialize
		{
			/// <summary>
			/// Subclasses the control's own window so that standard edit-box messages (EM_GETSEL,
			/// EM_SETSEL, EM_LINEINDEX and others) get answers even when no TextBox is showing.
			/// Accessibility tools and other external callers rely on those answers. In edit mode,
			/// each recognised message goes to the real TextBox instead.
			/// </summary>
			[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
			[SecurityPermission(SecurityAction.InheritanceDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
			private class TextEditorControlBaseNativeWindow : NativeWindow
			{
				private TextEditorControlBase control;

				internal TextEditorControlBaseNativeWindow( TextEditorControlBase control )
				{
					this.control = control;

					// The handle may not exist yet when this object is built. In that case
					// attaching waits for HandleCreated, because AssignHandle needs a live handle.
					if ( control.IsHandleCreated )
						this.AssignHandle( control.Handle );
					else
						control.HandleCreated += new EventHandler(control_HandleCreated);
				}

				/// <summary>
				/// Relays the message to the editor's TextBox and copies its result back into msg.
				/// Only valid in edit mode, because it assumes InternalEditor is an EditorWithText
				/// whose TextBox has a handle.
				/// </summary>
				private System.Windows.Forms.Message ForwardMessageToTextBox( System.Windows.Forms.Message msg )
				{
					EditorWithText editor = (EditorWithText)this.control.InternalEditor;
					TextBox textBox = editor.TextBox;
					msg.Result = Infragistics.Win.NativeWindowMethods.SendMessageApi( textBox.Handle, msg.Msg, msg.WParam, msg.LParam ); 
					return msg;
				}

				/// <summary>
				/// Walks control element -&gt; embeddable element -&gt; text element. It returns
				/// null if any level is missing, for example before the first layout. Every
				/// line-based message below then falls through to the base window procedure.
				/// </summary>
				private TextUIElement GetTextUIElement()
				{
					UIElement controlUIElement = this.control.ControlUIElement;
					EmbeddableUIElementBase embeddableUIElement = controlUIElement == null ? null : controlUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
					TextUIElement textUIElement = embeddableUIElement == null ? null : embeddableUIElement.GetDescendant(typeof(TextUIElement)) as TextUIElement;
					return (textUIElement);
				}

				/// <summary>
				/// Finds the line that holds caretPosition, then finds the first or last caret
				/// position on that line.
				/// </summary>
				private int GetFirstLastLineCaretPosition( TextUIElement textUIElement, int caretPosition, bool first )
				{
					int targetLineNumber = textUIElement.GetLineNumber( caretPosition );
					return GetFirstLastLineCaretPosition( textUIElement, caretPosition, targetLineNumber, first );

				}

				/// <summary>
				/// Steps one character at a time, backward when first is true and forward
				/// otherwise, until the line number changes or the text runs out. The result is
				/// clamped to [0, Text.Length]. Example: with "ab\r\ncd" and the caret at 5 on line
				/// 1, the first position found is 4.
				/// </summary>
				private int GetFirstLastLineCaretPosition( TextUIElement textUIElement, int caretPosition, int targetLineNumber, bool first )
				{
					int position = caretPosition;
					int lineNumber = targetLineNumber;
					while (lineNumber == targetLineNumber && caretPosition >= 0 )
					{
						if ( first )
						{
							position = caretPosition;
							--caretPosition;
						}
						else
						{
							++caretPosition;
							position = caretPosition;
						}
						
						// Stops before GetLineNumber is asked about a position outside the text.
						if ( caretPosition < 0 || caretPosition >= textUIElement.Text.Length )
							break;
						
						lineNumber = textUIElement.GetLineNumber( caretPosition );
					}
					if ( first )
						position = Math.Max( position, 0 );	
					else
						position = Math.Min( position, textUIElement.Text.Length );	
					return position;
				}

				/// <summary>
				/// Convenience overload for callers that need only the length, not the line bounds.
				/// </summary>
				private int GetLineLength( TextUIElement textUIElement, int caretPosition, int lineNumber )
				{
					int startOfLine;
					int endOfLine;
					return GetLineLength( textUIElement, caretPosition, lineNumber, out startOfLine, out endOfLine );
				}

				/// <summary>
				/// The length runs from the line's first caret position to its last caret position.
				/// It can include trailing line-break characters, which EM_LINELENGTH strips later.
				/// </summary>
				private int GetLineLength( TextUIElement textUIElement, int caretPosition, int lineNumber, out int startOfLine, out int endOfLine )
				{
					startOfLine = GetFirstLastLineCaretPosition( textUIElement, caretPosition, lineNumber, true );
					endOfLine = GetFirstLastLineCaretPosition( textUIElement, caretPosition, lineNumber, false );						
					return (endOfLine - startOfLine);
				}

				/// <summary>
				/// Handles only the message ids listed in NativeWindowMethods.WindowMessages. Cases
				/// that break, rather than return, let the default window procedure produce the
				/// answer.
				/// </summary>
				protected override void WndProc( ref System.Windows.Forms.Message msg )
				{	
					if ( Enum.IsDefined(typeof(NativeWindowMethods.WindowMessages), msg.Msg) )
					{
						// While editing, the TextBox holds the live text and selection, so it
						// answers instead of the cached values.
						if ( this.control.IsInEditMode )
						{
							msg = ForwardMessageToTextBox(msg);
							return;
						}

						switch ( (NativeWindowMethods.WindowMessages)msg.Msg )
						{
							// Reports the selection as start and end offsets, not start and
							// length.
							case NativeWindowMethods.WindowMessages.EM_GETSEL :
							{							
								int selStart;
								int selEnd;
								
								// Editors without selectable text report an empty selection at 0.
								if ( control.InternalEditor.SupportsSelectableText )
								{
									selStart = control.SelectionStart;
									selEnd = selStart + control.SelectionLength;									
								}								
								else
								{
									selStart = 0;
									selEnd = 0;						
								}								

								// Either output pointer may be zero; each one is written only when
								// the caller supplied it.
								if ( msg.WParam != IntPtr.Zero )
									Marshal.WriteInt32( msg.WParam, selStart );
								
								if ( msg.LParam != IntPtr.Zero )
									Marshal.WriteInt32( msg.LParam, selEnd );

								// Packs start into the low word and end into the high word.
								// Example: start 3, end 7 gives 3 + (7 << 16) = 458755. Offsets
								// above 65535 do not fit in a word and corrupt the packed value.
								msg.Result = new IntPtr( selStart + ( selEnd << 16 ) );	
								return;
							}
						
							// Edit-box convention: (0, -1) selects everything, and a start of -1
							// removes the selection. Any other pair is treated as two ends in
							// either order.
							case NativeWindowMethods.WindowMessages.EM_SETSEL :
							{							
								int start = (int)msg.WParam.ToInt64();
								int end = (int)msg.LParam.ToInt64();

								if ( start == 0 && end == -1 )
									control.SelectAll();
								else if ( start == -1 )
									control.SelectionLength = 0;
								else
								{
									// A reversed range is normalised. For example, (7, 3) becomes
									// start 3 with length 4.
									if ( start > end )
									{		
										int temp = start; 
										start = end; 
										end = temp;
									}
									control.SelectionStart = start;
									control.SelectionLength = end - start;
								}
								return;
							}
                        
							// Replaces the selection with the string that LParam points to. If
							// text cannot be set, or the editor has no selectable text, the
							// message falls through to the default handling.
							case NativeWindowMethods.WindowMessages.EM_REPLACESEL:
							{
                                if ( control.CanSetText )					
                                {
                                    EditorWithText editor = (EditorWithText)control.InternalEditor;
						
                                    if ( editor.SupportsSelectableText )
                                    {
                                        IntPtr ptr = msg.LParam;
                                        // PtrToStringAuto reads the buffer as Unicode or ANSI
                                        // according to the platform's default character size.
                                        string selectedText = Marshal.PtrToStringAuto(ptr);

                                        control.SelectedText = selectedText;
                                        return;
                                    }
                                }
								break;
							}

							// The line count comes from the laid-out text element, so it follows
							// the current wrapping and size.
							case NativeWindowMethods.WindowMessages.EM_GETLINECOUNT:
							{
								TextUIElement textUIElement = GetTextUIElement();
								if ( textUIElement == null )
									break;
								msg.Result = new IntPtr(textUIElement.GetLineCount());
								return;
							}

							case NativeWindowMethods.WindowMessages.EM_LINEFROMCHAR:
							{
								TextUIElement textUIElement = GetTextUIElement();
								if ( textUIElement == null )
									break;
								// A character index of -1 means "use the current selection start".
								int position = (int)msg.WParam.ToInt64();
								if ( position == -1 )
									position = control.SelectionStart;
								msg.Result = new IntPtr( textUIElement.GetLineNumber(position));
								return;
							}

							// Returns the character index where the requested line begins.
							// Single-line controls always answer 0.
							case NativeWindowMethods.WindowMessages.EM_LINEINDEX:
							{
								// -1 indicates the current line.
								UltraTextEditor textBox = control as UltraTextEditor;
								if ( textBox == null || !textBox.Multiline )
								{
									msg.Result = IntPtr.Zero;
									return;
								}

								int lineNumber = (int)msg.WParam.ToInt64();
								int currentLine = -1;
								TextUIElement textUIElement = GetTextUIElement();
								if ( textUIElement == null )
									break;

								// A line number of -1 selects the line that contains the selection
								// start.
								if ( lineNumber == -1 )
									lineNumber = textUIElement.GetLineNumber(control.SelectionStart);

								int totalLines = textUIElement.GetLineCount();
								// A line past the end returns -1, as an edit box does for an
								// invalid line.
								if ( lineNumber >= totalLines )
								{
									msg.Result = new IntPtr( -1 );
									return;
								}

								// Binary search over character offsets for any position that lies
								// on the target line. It relies on line numbers never decreasing
								// as the offset grows.
								int lower = 0;
								int length = control.Text.Length;
								int upper = length - 1;
								int middle = -1;

								while ( currentLine != lineNumber && lower <= upper )
								{									
									middle = lower + (upper - lower) / 2;
									currentLine = textUIElement.GetLineNumber( middle );
									
									if ( currentLine == lineNumber )
										break;

									if ( currentLine < lineNumber )
										lower = middle + 1;
									else
										upper = middle - 1;										
								}
								
								// An empty text leaves middle at -1. The message then falls back
								// to the default handling rather than reading outside the text.
								if ( currentLine != lineNumber || middle < 0 || middle >= length )
									break;

								// Back up from the current point to the beginning of the line.
								int start = GetFirstLastLineCaretPosition( textUIElement, middle, lineNumber, true );
								msg.Result = new IntPtr( start );
								return;
							}

							// WParam is a character index, or -1 for the selection case. A single
							// index yields the length of its line. For -1, the result is the
							// length of all lines the selection touches, minus the selected
							// characters.
							case NativeWindowMethods.WindowMessages.EM_LINELENGTH :
							{
								int caretPosition = (int)msg.WParam.ToInt64();
								int textLength =  control.Text.Length;
								
								// An index beyond the text yields 0 instead of an error.
								if ( caretPosition > textLength )
								{
									msg.Result = IntPtr.Zero;
									return;
								}

								TextUIElement textUIElement = GetTextUIElement();

								if ( textUIElement != null )
								{   
									int totalLineLength = 0;
									int startOfLine = -1;
									int endOfLine = -1;
									
									if ( caretPosition != -1 )
									{									
										int startSearch = textUIElement.GetLineNumber(caretPosition);
										totalLineLength = GetLineLength( textUIElement, caretPosition, startSearch, out startOfLine, out endOfLine );										    									
									}
									else
									{
										int currentSelection = control.SelectionStart;
										int currentSelectionLength = control.SelectionLength;
					    
										// Get the start line.
										int startLineNumber = textUIElement.GetLineNumber(currentSelection);

										// If length is 0, then end line is the same as start.
										int endLineNumber;
										if ( currentSelectionLength != 0 )
											endLineNumber = textUIElement.GetLineNumber(currentSelection + currentSelectionLength);
										else
											endLineNumber = startLineNumber;
						    
										int pos = currentSelection;
										// Visits every line the selection touches. After each
										// line, pos jumps one past that line's end, so the next
										// line is measured from a position inside it.
										for ( int lnNumber = startLineNumber; lnNumber <= endLineNumber; lnNumber++ )
										{
											int lineLength = GetLineLength( textUIElement, pos, lnNumber, out startOfLine, out endOfLine );
											totalLineLength = totalLineLength + lineLength;
											pos = GetFirstLastLineCaretPosition(textUIElement, pos, lnNumber, false) + 1;
										}
										// Example: the selection covers 2 characters across two
										// lines of lengths 5 and 4. The result is 9 - 2 = 7
										// characters that are not selected.
										totalLineLength = totalLineLength - currentSelectionLength;

										// Factor carriage return and linefeed characters out of calculation.
										if ( startOfLine > -1 || endOfLine > -1 )
										{
											// Only the last line visited is checked for a trailing
											// line break. That break is then removed from the
											// total: two characters for CR LF, one for a lone CR
											// or LF.
											string text = textUIElement.Text.Substring( startOfLine, endOfLine - startOfLine );
																						
											// If we have the newline combo, then strip out the entire length.
											if ( text.EndsWith( Environment.NewLine ) )
												totalLineLength =  totalLineLength - Environment.NewLine.Length;
											else if ( text.EndsWith("\r") || text.EndsWith("\n") )
												totalLineLength = totalLineLength - 1;
												
										}
									}
									
									msg.Result = new IntPtr( totalLineLength );
									return;

								}
								break;
							}

							// These messages are left to the default window procedure even when
							// the control is not editing.
							case NativeWindowMethods.WindowMessages.EM_GETFIRSTVISIBLELINE:
								break;

							// WM_CLEAR deletes the selection by setting it to null. It returns
							// without the default handling even when text cannot be set.
							case NativeWindowMethods.WindowMessages.WM_CLEAR:
								if ( control.CanSetText )
									control.SelectedText = null;

								return;

							case NativeWindowMethods.WindowMessages.EM_GETCHARFORMAT:
								break;

							case NativeWindowMethods.WindowMessages.WM_GETTEXT :																
								break;

							case NativeWindowMethods.WindowMessages.WM_GETTEXTLENGTH :
								break;

							case NativeWindowMethods.WindowMessages.EM_POSFROMCHAR:	
								break;
						}
					}
				
					base.WndProc(ref msg);	
				}

				/// <summary>
				/// Unhooks first so the handler runs once; later handle recreation does not
				/// reattach through this path.
				/// </summary>
				private void control_HandleCreated(object sender, EventArgs e)
				{
					control.HandleCreated -= new EventHandler(control_HandleCreated);
					this.AssignHandle( control.Handle );
				}
			}


			/// <summary>
			/// Creates a new TextEditorControlBase.
			/// </summary>
			protected TextEditorControlBase() : base()
			{
				// These defaults must match the ShouldSerialize/Reset methods below, or the
				// designer will write default values into the form code.
				this.autoSize = true;

				this.textValue = String.Empty;
				this.nullTextValue = String.Empty;
				this.hideSelection = true;
				this.maxLength = TextEditorControlBase.defaultMaxLength;
				this.nullable = true;
				this.firstDraw = true;
				this.backColorInternal = System.Drawing.Color.Empty;
			
				// Create our owner.
				//
				this.embeddableOwner = this.CreateOwner();

				// Hook events.
				//
				this.ControlEditor.ValueChanged += this.ValueChangedEventHandler;
				// Editor events are routed to the virtual On... methods, so derived controls can
				// intercept edit-mode changes and keys.
				this.ControlEditor.BeforeEnterEditMode += this.BeforeEnterEditModeEventHandler;
				this.ControlEditor.BeforeExitEditMode += this.BeforeExitEditModeEventHandler;
				this.ControlEditor.AfterEnterEditMode += this.AfterEnterEditModeEventHandler;
				this.ControlEditor.AfterExitEditMode += this.AfterExitEditModeEventHandler;
				this.ControlEditor.KeyDown += this.EditorKeyDownEventHandler;
				this.ControlEditor.KeyPress += this.EditorKeyPressEventHandler;
				this.ControlEditor.KeyUp += this.EditorKeyUpEventHandler;

                this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );
	
				// Use owner drawn (not native) windows accessibility technology.
				//
				this.SetStyle( ControlStyles.UseTextForAccessibility, false );
			}

			#region Abstract methods

			/// <summary>
			/// Creates the embeddable editor owner used by the control.
			/// </summary>
			protected abstract EmbeddableEditorOwnerBase CreateOwner();

			/// <summary>
			/// Creates the editor used by the control.
			/// </summary>
			protected abstract EditorWithText CreateEditorWithText();

			/// <summary>
			/// Creates the editor used by the control for the specified owner.
			/// </summary>
			protected abstract EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner);

			#endregion // Abstract methods

			#region ShouldSerialize/Reset Methods

			#region BorderStyle

			/// <summary>
			/// Returns whether the BorderStyle property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeBorderStyle()
			{
                // Default is the serialized baseline; BorderStyleResolved later maps Default to
                // the app style or Inset.
                return this.borderStyle != UIElementBorderStyle.Default;
			}

			/// <summary>
			/// Resets the BorderStyle property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetBorderStyle()
			{
				// Each Reset uses the property setter so that change notification and relayout
				// still run, and then dirties the child elements so they are rebuilt.
				this.BorderStyle = UIElementBorderStyle.Default;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // BorderStyle

			#region DisplayStyle

			/// <summary>
			/// Returns whether the DisplayStyle property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeDisplayStyle()
			{
				return this.displayStyle != EmbeddableElementDisplayStyle.Default;
			}

			/// <summary>
			/// Resets the DisplayStyle property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetDisplayStyle()
			{
				this.DisplayStyle = EmbeddableElementDisplayStyle.Default;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // DisplayStyle

			#region AutoSize

			/// <summary>
			/// Returns whether the AutoSize property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeAutoSize()
			{
				// AutoSize defaults to true, so only false is written out.
				return ! this.autoSize ;
			}

			/// <summary>
			/// Resets the AutoSize property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetAutoSize()
			{
				this.AutoSize = true;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // AutoSize

			#region CharacterCasing

			/// <summary>
			/// Returns whether the CharacterCasing property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeCharacterCasing()
			{
				return this.CharacterCasing != CharacterCasing.Normal;
			}

			/// <summary>
			/// Resets the CharacterCasing property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetCharacterCasing()
			{
				this.CharacterCasing = CharacterCasing.Normal;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // CharacterCasing

			#region HideSelection

			/// <summary>
			/// Returns whether the HideSelection property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeHideSelection()
			{
				return this.HideSelection != true;
			}

			/// <summary>
			/// Resets the HideSelection property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetHideSelection()
			{
				this.HideSelection = true;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // HideSelection

			#region MaxLength

			/// <summary>
			/// Returns whether the MaxLength property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeMaxLength()
			{
				// 32767 is the default limit, so only other values are written out.
				return this.MaxLength != TextEditorControlBase.defaultMaxLength;
			}

			/// <summary>
			/// Resets the MaxLength property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetMaxLength()
			{
				this.MaxLength = TextEditorControlBase.defaultMaxLength;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // MaxLength

			#region AlwaysInEditMode

			/// <summary>
			/// Returns whether the AlwaysInEditMode property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeAlwaysInEditMode()
			{
				return this.alwaysInEditMode != false;
			}

			/// <summary>
			/// Resets the AlwaysInEditMode property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetAlwaysInEditMode()
			{
				this.AlwaysInEditMode = false;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // AlwaysInEditMode

			#region Nullable

			/// <summary>
			/// Returns whether the Nullable property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeNullable()
			{
				return this.nullable != true;
			}

			/// <summary>
			/// Resets the Nullable property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetNullable()
			{
				this.Nullable = true;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // Nullable

			#region NullText

			/// <summary>
			/// Returns whether the NullText property should be serialized (for design time support).
			/// </summary>
			/// <returns>True if should be serialized.</returns>
			protected bool ShouldSerializeNullText()
			{
				// NullText defaults to an empty string, so any non-empty prompt is written out.
				return this.NullText != String.Empty;
			}

			/// <summary>
			/// Resets the NullText property to its default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetNullText()
			{
				this.NullText = String.Empty;
				this.ControlUIElement.DirtyChildElements();
			}

			#endregion // NullText

			#endregion // ShouldSerialize/Reset Methods

			#region GetHorizontalAlignmentFromHAlign

			/// <summary>
			/// Converts the appearance HAlign to a WinForms alignment. Default, and any value not
			/// listed, maps to Left.
			/// </summary>
			internal static HorizontalAlignment GetHorizontalAlignmentFromHAlign(HAlign alignment)
			{
				switch (alignment)
				{
					case HAlign.Default:
						return HorizontalAlignment.Left;

					case HAlign.Left:
						return HorizontalAlignment.Left;

					case HAlign.Center:
						return HorizontalAlignment.Center;

					case HAlign.Right:
						return HorizontalAlignment.Right;

					default:
						return HorizontalAlignment.Left;
				}
			}

			#endregion //GetHorizontalAlignmentFromHAlign
	
			#region AutoSizeControl

			/// <summary>
			/// Sets the height of the control based on the border style and the font being used.
			/// </summary>
			internal bool AutoSizeControl()
			{
				// Applies only the height, leaving location and width unchanged. Returns false
				// when autosizing does not apply (AutoSize off or multiline).
				int newHeight;
				if (this.ShouldAutoSizeHeightWithZoom(out newHeight))
				{
					base.SetBounds(this.Left, this.Top, this.Width, newHeight, BoundsSpecified.Height);
					return true;
				}

				return false;
			}

			/// <summary>
			/// Returns the ideal height of the control if we should autosize. Otherwise returns -1.
			/// </summary>
			/// <returns>The height the control should be if we have to autosize.</returns>
			private bool ShouldAutoSizeHeight(out int height)
			{
				// height stays -1 whenever the method returns false.
				height = -1;

				if (!this.AutoSize)
					return false;

				// Multiline controls keep whatever height the user sets.
				if ( this.IsMultiline )
					return false;
				
				Font font = this.Font;
				Font alteredFont = null;

				AppearanceData appData = new AppearanceData();
				// Asks only for font and image settings, because only those affect the measured
				// height.
				AppearancePropFlags flags = AppearancePropFlags.FontName | AppearancePropFlags.Image | AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic | AppearancePropFlags.FontUnderline | AppearancePropFlags.FontStrikeout | AppearancePropFlags.FontSize;

								
				this.ResolveAppearance( ref appData, ref flags );
				// CreateFont may return null when nothing overrides the control font; the base
				// Font is then used. A font it does create is disposed in the finally block.
				alteredFont = appData.CreateFont( this.Font );
				
				if ( alteredFont != null )
					font = alteredFont;				

				int imageHeight = 0;
				// An image needs its own height plus 2 pixels.
				Image image = appData.GetImage( this.ImageList );
				if ( image != null )
					imageHeight = image.Height + 2;					

				// The cached Graphics must be released in the finally block even when measuring
				// throws.
				Graphics g = this.EditorOwner.GetCachedGraphics( this );
				
				try
				{
					// Measuring "Wj" includes both a tall capital and a descender, so the result
					// covers the full line height of the font.
					System.Drawing.SizeF sizef = DrawUtility.MeasureString( g, "Wj", font, this.Owner, this );
					Size size = sizef.ToSize( );
					height = size.Height;

					// Add padding for the space at the top and bottom.
					//
					height += TextEditorControlBase.defaultTextPadding;

					// Make sure that the height is as tall as the image plus 2 pixels.
					//
					height = Math.Max( height, imageHeight );

					// Take into account min touch friendly height.
					// 
					if ( TouchProviderManager.AreTouchMetricsEnabled( this ) )
					{
						int minTouchFriendlyHeight = this.InternalEditor.GetMinimumTouchFriendlyHeight( this.Owner, null );
						height = Math.Max( height, minTouchFriendlyHeight );
					}

					UIElementBorderWidths borderWidths = DrawUtility.CalculateBorderWidths( this.BorderStyleResolved,
						Border3DSide.All, this.mainElement );
					height += borderWidths.Bottom + borderWidths.Top;
					
					// Account for the spell checker error marker.
					// 
					height += this.SpellCheckerErrorMarkerHeight;
				}
				finally
				{
					// Only the font created here is disposed; this.Font belongs to the control.
					if ( null != alteredFont )
						alteredFont.Dispose();

					this.EditorOwner.ReleaseCachedGraphics(g);
				}

				return true;
			}

			/// <summary>
			/// Returns the ideal height of the control adjusted for the zoom factor if we should autosize. Otherwise returns -1.
			/// </summary>
			/// <returns>The height the control should be if we have to autosize.</returns>
			private bool ShouldAutoSizeHeightWithZoom(out int height)
			{
				// Zoom scales the whole computed height, borders included, and rounds to the
				// nearest pixel. Example: 23 at zoom 1.25 is 28.75, which becomes 29.
				bool retVal = this.ShouldAutoSizeHeight(out height);
				if (this.SupportsZooming)
					height =(int)Math.Round(this.ZoomFactor * height);

				return retVal;
			}

			#endregion // AutoSizeControl

			#region ApplyTextBoxAppearance

			internal void ApplyTextBoxAppearance(PropChangeInfo propChangeInfo)
			{
				// Only a live TextBox needs its appearance pushed to it; outside edit mode the
				// painted element reads the appearance directly.
				if (!this.IsInEditMode)
					return;

				AppearanceData appData = new AppearanceData();
				AppearancePropFlags flags = 0;


				// Only font, color, cursor and alignment changes, or a wholly replaced Appearance,
				// affect the TextBox.
				if ((null != propChangeInfo.FindPropId(AppearancePropIds.FontData)) ||
					(null != propChangeInfo.FindPropId(AppearancePropIds.BackColor)) ||
					(null != propChangeInfo.FindPropId(AppearancePropIds.ForeColor)) ||
					(null != propChangeInfo.FindPropId(AppearancePropIds.Cursor)) ||
					(null != propChangeInfo.FindPropId(AppearancePropIds.TextHAlign)) ||
					(null != propChangeInfo.FindPropId(AppearancePropIds.TextVAlign)) ||
					(null != propChangeInfo.FindPropId(PropertyID.Appearance))
					)
				{
					flags = AppearancePropFlags.BackColor |
						AppearancePropFlags.ForeColor |
						AppearancePropFlags.FontName |
						AppearancePropFlags.TextHAlign |
						AppearancePropFlags.TextVAlign |
						AppearancePropFlags.FontBold | 
						AppearancePropFlags.FontItalic | 
						AppearancePropFlags.FontUnderline |
						AppearancePropFlags.FontStrikeout | 
						AppearancePropFlags.FontSize |
						AppearancePropFlags.Cursor;
						
				
					this.ResolveAppearance(ref appData, ref flags);					
					this.ControlEditor.TextBox.ApplyAppearance(appData);					
				}
			}

			#endregion	//ApplyTextBoxAppearance

			#region DisplayStyleResolved

			/// <summary>
			/// Returns the EmbeddableElementDisplayStyle for the text editor.
			/// </summary>
			internal EmbeddableElementDisplayStyle DisplayStyleResolved
			{
				get
				{
					object temp;
					// The resolved display style is cached. OnPropChanged clears the cache when
					// DisplayStyle changes, so the style is resolved again on the next read.
					if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.DisplayStyle, out temp) == false)
						temp = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.DisplayStyle,
							Infragistics.Win.AppStyling.StyleUtilities.ViewStyleToEditorDisplayStyle(ComponentRole), this.DisplayStyle,
							EmbeddableElementDisplayStyle.Default,
							EmbeddableElementDisplayStyle.Standard);

					return (EmbeddableElementDisplayStyle)temp;
				}
			}

			#endregion // DisplayStyleResolved
			
			#region IsMultiline

			/// <summary>
			/// Gets whether we are multiline.
			/// </summary>
			protected internal virtual bool IsMultiline { get { return false; } }

			#endregion // IsMultiline

			#region OnFormActivate

			/// <summary>
			/// Handles the Activate event of the form containing this control.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">An EventArgs that contains the event data.</param>
			private void OnFormActivate(object sender, System.EventArgs e)
			{
				this.OnFormActivate(e);
			}

			/// <summary>
			/// This method is called when the containing form is activated.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected internal void OnFormActivate(System.EventArgs e)
			{
				// Dirties the child elements when the containing form is activated or deactivated,
				// so they are rebuilt on the next layout. Before the main element exists there is
				// nothing to rebuild.
				if (this.mainElement != null)
				{
					this.ControlUIElement.DirtyChildElements(true);
				}
			}

			#endregion // OnFormActivate

			#region OnFormDeactivate

			/// <summary>
			/// Handles the Deactivate event of the form containing this control.
			/// </summary>
			/// <param name="sender">The sender of the event.</param>
			/// <param name="e">An EventArgs that contains the event data.</param>
			private void OnFormDeactivate(object sender, System.EventArgs e)
			{
				this.OnFormDeactivate(e);
			}

			/// <summary>
			/// This method is called when the containing form is deactivated.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected internal void OnFormDeactivate(System.EventArgs e)
			{
				if (this.mainElement != null)
				{
					this.ControlUIElement.DirtyChildElements(true);
				}
			}

			#endregion // OnFormDeactivate

			#region Appearance

			/// <summary>
			/// The Appearance object controlling the display of this control.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[LocalizedDescription("LD_UltraTextEditor_P_Appearance")]
			[LocalizedCategory("LC_Appearance")]
			public AppearanceBase Appearance
			{
				get
				{
					// Created on first read, so reading Appearance makes HasAppearance true. The
					// Collection is set again on every read so the holder always points to the
					// current Appearances.
					if (this.controlAppearance == null)
					{
						this.controlAppearance = new AppearanceHolder();
						this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

					this.controlAppearance.Collection = this.Appearances;
					return this.controlAppearance.Appearance;
				}

				set
				{
					// Skips the work when the same appearance object is assigned again.
					if (this.controlAppearance == null || !this.controlAppearance.HasAppearance || (value != this.controlAppearance.Appearance))
					{
						if (this.controlAppearance == null)
						{
							this.controlAppearance = new AppearanceHolder();
							this.controlAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						}

						this.controlAppearance.Collection = this.Appearances;
						this.controlAppearance.Appearance = value;

						this.NotifyPropChange(PropertyID.Appearance);

						this.ControlUIElement.Invalidate();
					}
				}
			}

			/// <summary>
			/// Returns true if this object has an appearance.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public bool HasAppearance
			{
				get { return this.controlAppearance != null; }
			}

			/// <summary>
			/// Returns whether the Appearance property should be serialized (for design time support).
			/// </summary>
			protected bool ShouldSerializeAppearance()
			{
				return this.HasAppearance ? this.controlAppearance.ShouldSerialize() : false;
			}

			/// <summary>
			/// Resets the Appearance to its default state.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetAppearance()
			{
				if (this.HasAppearance)
				{
					// Records before the reset whether a font or image was set, because either one
					// changed the autosized height.
					bool oldTextSize = this.Appearance.ShouldSerializeFontData() || this.Appearance.Image != null ;

					this.controlAppearance.Reset();

					if (oldTextSize)
						this.AutoSizeControl();

					this.ControlUIElement.DirtyChildElements();
					
					this.NotifyPropChange(PropertyID.Appearance);
				}
			}		

			/// <summary>
			/// Handles the SubObjectPropChanged event of the AppearanceHolder objects.
			/// </summary>
			protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
			{
				get 
				{
					// One cached delegate lets the same handler be added and later removed.
					if (this.subObjectPropChangeHandler == null)
						this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

					return this.subObjectPropChangeHandler; 
				}
			}

			#region ResolveAppearance

			/// <summary>
			/// Merges the Appearance of this control into the passed in AppearanceData structure.
			/// </summary>
			/// <param name="appearance">AppearanceData structure.</param>
			/// <param name="requestedProps">Specifies the valid part or parts of the supplied AppearanceData structure to update; also returns which properties were actually updated.</param>
			public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
			{
				this.ResolveAppearance(ref appearance, ref requestedProps, false);
			}
	
			/// <summary>
			/// Merges the Appearance of this control into the passed in AppearanceData structure.
			/// </summary>
			/// <param name="appearance">AppearanceData structure.</param>
			/// <param name="requestedProps">Specifies the valid part or parts of the supplied AppearanceData structure to update; also returns which properties were actually updated.</param>
			/// <param name="includeNullTextAppearance">Determines whether to perform NullText appearance resolution.</param>
			public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool includeNullTextAppearance)
			{
				// The null-text appearance is merged first, so its settings win over the control's
				// when the prompt text is drawn.
				if ( includeNullTextAppearance && this.HasNullTextAppearance )
				{
					this.NullTextAppearance.MergeData( ref appearance, ref requestedProps );
				}
			
				Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder = StyleUtils.GetResolutionOrder(this);

				UIRole role = StyleUtils.GetMainRole(this);

				// Hot-tracked and read-only role states are resolved before the normal state. Each
				// resolved property is cleared from requestedProps, so these states take
				// precedence over what follows.
				if ((resolutionOrder.UseStyleBefore || resolutionOrder.UseStyleAfter) && null != role)
				{
					if (StyleUtils.IsHottracking(this))
						role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.HotTracked);

					if (ReadOnly == true)
						role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.ReadOnly);
				}

				// The resolution order decides whether the style comes before the control's own
				// Appearance, after it, or not at all. Whatever merges first wins.
				if (resolutionOrder.UseStyleBefore && null != role)
				{
					role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				}

				if (this.HasAppearance && resolutionOrder.UseControlInfo)
				{
					this.Appearance.MergeData(ref appearance, ref requestedProps);
				}

				if (resolutionOrder.UseStyleAfter && null != role)
				{
					role.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				}

				// Fallback values are applied only for properties still requested and still unset
				// after all merging.
				if ((requestedProps & AppearancePropFlags.BorderColor3DBase) != 0	&&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.BorderColor3DBase))
				{
					appearance.BorderColor3DBase = SystemColors.Control;
					requestedProps &= ~(AppearancePropFlags.BorderColor3DBase);
				}

				if ((requestedProps & AppearancePropFlags.TextHAlign) != 0	&&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
				{
					appearance.TextHAlign = HAlign.Left;
					requestedProps &= ~(AppearancePropFlags.TextHAlign);
				}

				if ((requestedProps & AppearancePropFlags.TextVAlign) != 0	&&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.TextVAlign))
				{
					appearance.TextVAlign = VAlign.Middle;
					requestedProps &= ~(AppearancePropFlags.TextVAlign);
				}

				if ((requestedProps & AppearancePropFlags.ImageHAlign) != 0	&&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageHAlign))
				{
					appearance.ImageHAlign = HAlign.Left;
					requestedProps &= ~(AppearancePropFlags.ImageHAlign);
				}

				if ((requestedProps & AppearancePropFlags.ImageVAlign) != 0	&&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.ImageVAlign))
				{
					appearance.ImageVAlign = VAlign.Middle;
					requestedProps &= ~(AppearancePropFlags.ImageVAlign);
				}

				// Sync the fonts of the control with the appearance.
				//
				this.ResolveRemainingFontSettings(ref appearance, ref requestedProps);
			}

			/// <summary>
			/// Resolves any remaining font setttings. That is, any requested property flags that are requesting the fontinfo
			/// to be resolved will get resolved using the control's Font before return from this method.
			/// </summary>
			/// <param name="appData">Appearance to merge.</param>
			/// <param name="requestedProps">Appearance properties flags indicating the properties that were 
			/// requested from the merged object.</param>
			internal void ResolveRemainingFontSettings(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
			{
				// Each font attribute still unset is taken from the control's own settings, one
				// flag at a time. Other requested properties are not resolved here as a side
				// effect.
				if ((requestedProps & AppearancePropFlags.FontSize) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontSize))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontSize;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontSize;
				}

				if ((requestedProps & AppearancePropFlags.FontName) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontName))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontName;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontName;
				}

				if ((requestedProps & AppearancePropFlags.FontBold) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontBold))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontBold;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontBold;
				}

				if ((requestedProps & AppearancePropFlags.FontItalic) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontItalic))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontItalic;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontItalic;
				}

				if ((requestedProps & AppearancePropFlags.FontStrikeout) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontStrikeout))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontStrikeout;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontStrikeout;
				}

				if ((requestedProps & AppearancePropFlags.FontUnderline) != 0 && !appData.HasPropertyBeenSet(AppearancePropFlags.FontUnderline))
				{
					AppearancePropFlags tmpProps = AppearancePropFlags.FontUnderline;
					this.ResolveControlAppearance(ref appData, ref tmpProps);
					requestedProps &= ~AppearancePropFlags.FontUnderline;
				}
			}

			/// <summary>
			/// Determines the properties from the control that need to be
			/// merged.
			/// </summary>
			/// <param name="appData">Appearance to merge.</param>
			/// <param name="requestedProps">Appearance properties flags indicating the properties that were 
			/// requested from the merged object.</param>
			protected internal virtual void ResolveControlAppearance(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
			{
				// Merges the styles and the Appearance first, then fills the remaining colors and
				// the background image from the control's own properties or system colors.
				this.MergeAppearance(ref appData, ref requestedProps);

				if ((requestedProps & AppearancePropFlags.BackColor) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appData.BackColor = this.BackColor;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}

				if ((requestedProps & AppearancePropFlags.ForeColor) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					appData.ForeColor = this.ForeColor;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}

				if ((requestedProps & AppearancePropFlags.BackColorDisabled) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.BackColorDisabled))
				{
					appData.BackColorDisabled = SystemColors.Control;
					requestedProps &= ~AppearancePropFlags.BackColorDisabled;
				}

				if ((requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.ForeColorDisabled))
				{
					appData.ForeColorDisabled = SystemColors.ControlDark;
					requestedProps &= ~AppearancePropFlags.ForeColorDisabled;
				}

				if ((requestedProps & AppearancePropFlags.BorderColor) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor))
				{
					appData.BorderColor = this.ForeColor;
					requestedProps &= ~AppearancePropFlags.BorderColor;
				}

				if ((requestedProps & AppearancePropFlags.ImageBackground) != 0 &&
					!appData.HasPropertyBeenSet(AppearancePropFlags.ImageBackground))
				{
					//Don't override the ImageBackground if it was already resolved, 
					//so we don't lose potential attributes
					if (appData.ImageBackground == null)
						appData.ImageBackground = this.BackgroundImage;

					requestedProps &= ~AppearancePropFlags.ImageBackground;
				}

				if ((requestedProps & AppearancePropFlags.Cursor) != 0 && 
					appData.HasPropertyBeenSet(AppearancePropFlags.Cursor))
				{
					if (appData.Cursor == null)
						appData.Cursor = this.Cursor;							
					requestedProps &= ~AppearancePropFlags.Cursor;
				}
			}

			#endregion ResolveAppearance

			#endregion // Appearance

			#region NullTextAppearance

			/// <summary>
			/// The appearance object that controls the rendering of the null prompt text.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[LocalizedDescription("LD_UltraTextEditor_P_NullTextAppearance")]
			[LocalizedCategory("LC_Appearance")]
			public AppearanceBase NullTextAppearance
			{
				get
				{
					if (this.controlNullTextAppearance == null)
					{
						this.controlNullTextAppearance = new AppearanceHolder();
						this.controlNullTextAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						// Each read also assigns Collection again, because a holder created
						// elsewhere might lack the Appearances reference.
						this.controlNullTextAppearance.Collection = this.Appearances;
					}

					// If we had to recreate the object, it won't have the appearances reference.
					this.controlNullTextAppearance.Collection = this.Appearances;
					return this.controlNullTextAppearance.Appearance;
				}

				set
				{
					if (this.controlNullTextAppearance == null || !this.controlNullTextAppearance.HasAppearance || value != this.controlNullTextAppearance.Appearance)
					{
						if (this.controlNullTextAppearance == null)
						{
							this.controlNullTextAppearance = new AppearanceHolder();
							this.controlNullTextAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						}

						// If we had to recreate the object, it won't have the appearances reference.
						this.controlNullTextAppearance.Collection = this.Appearances;

						this.controlNullTextAppearance.Appearance = value;

						this.NotifyPropChange(PropertyID.NullTextAppearance);
						this.ControlUIElement.Invalidate();
					}
				}
			}

			/// <summary>
			/// Returns true if this object has an NullTextAppearance.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public bool HasNullTextAppearance
			{
				get { return this.controlNullTextAppearance != null; }
			}

			/// <summary>
			/// Returns whether the NullTextAppearance property should be serialized (for design time support).
			/// </summary>
			protected bool ShouldSerializeNullTextAppearance()
			{
				return this.HasNullTextAppearance ? this.controlNullTextAppearance.ShouldSerialize() : false;
			}

			/// <summary>
			/// Resets the NullTextAppearance to its default state.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetNullTextAppearance()
			{
				if (this.HasNullTextAppearance)
				{
					// If we reset the appearance and we had a font specified, ensure
					// that we resize the control to adjust for the new font size.
					//
					bool oldTextSize = this.NullTextAppearance.ShouldSerializeFontData() || this.NullTextAppearance.Image != null;

					this.controlNullTextAppearance.Reset();

					if (oldTextSize)
						this.AutoSizeControl();

					this.ControlUIElement.DirtyChildElements();

					this.NotifyPropChange(PropertyID.NullTextAppearance);
				}
			}

			#endregion // NullTextAppearance

			#region OnSubObjectPropChanged

			/// <summary>
			/// Called when any appearance has been modified.
			/// </summary>
			/// <param name="propChangeInfo">The PropChangeInfo object describing the change.</param>
			protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
			{
				// Appearance changes before the control is created are ignored; OnCreateControl
				// autosizes and syncs the back color once it is created.
				if (this.Created)
				{
					if (this.IsInEditMode)
						this.ApplyTextBoxAppearance(propChangeInfo);

					if ((propChangeInfo.FindPropId(AppearancePropIds.FontData) != null) ||
						(propChangeInfo.FindPropId(AppearancePropIds.Image) != null))
						
						this.AutoSizeControl();

					this.ControlUIElement.DirtyChildElements(true);

					if (this.autoSize)
					{
						if ((AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData
							|| (AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.Image)
							this.AutoSizeControl();
					}

					// Re-raises the change as an Appearance or NullTextAppearance notification,
					// depending on which appearance sent it.
					if (propChangeInfo.PropId is AppearancePropIds)
					{
						if (propChangeInfo.Source == this.Appearance)
							this.NotifyPropChange(PropertyID.Appearance, propChangeInfo);
						else if (propChangeInfo.Source == this.NullTextAppearance)
						{
							this.NotifyPropChange(PropertyID.NullTextAppearance, propChangeInfo);
						}
					}

					// If the BackColor property was changed via the root appearance, synchronize the color.
					//
					if (this.HasAppearance && this.controlAppearance.RootAppearance == propChangeInfo.Source)
						this.SyncBackColor();
				}
			}

			#endregion // OnSubObjectPropChanged

			#region OnPropChanged

			/// <summary>
			/// Returns the handler hooked into the PropertyChanged event of the control.
			/// </summary>
			protected PropertyChangedEventHandler PropertyChangedHandler
			{
				get
				{
					if (this.propChangedEventHandler == null)
						this.propChangedEventHandler = new PropertyChangedEventHandler(this.OnPropChanged);

					return this.propChangedEventHandler;
				}
			}

			/// <summary>
			/// Called when a property of the control has been changed.
			/// </summary>
			/// <param name="args">PropertyChangedEventArgs instance.</param>
			private void OnPropChanged(object sender, PropertyChangedEventArgs args)
			{
				this.OnPropChanged(args);
			}

			/// <summary>
			/// Processes notifications that a property has changed.
			/// </summary>
			/// <param name="args">Event arguments specifying the change.</param>
			protected virtual void OnPropChanged( PropertyChangedEventArgs args )
			{
				// ChangeInfo.PropId is assumed to be a PropertyID for the control's own
				// notifications.
				PropertyID propId = (PropertyID)args.ChangeInfo.PropId;

				if ( this.IsInEditMode && propId == PropertyID.Appearance )
					this.ApplyTextBoxAppearance( args.ChangeInfo );

				switch( propId )
				{
					case PropertyID.CharacterCasing:
					case PropertyID.HideSelection:
					case PropertyID.MaxLength:
					case PropertyID.ReadOnly:
					case PropertyID.SelectedText:
					case PropertyID.SelectionLength:
					case PropertyID.SelectionStart:
					case PropertyID.SpellChecker:
					case PropertyID.Text:
						this.ControlUIElement.DirtyChildElements( true );
						break;

				}

				if ( PropertyID.ImageTransparentColor == propId
					|| PropertyID.DisplayStyle == propId
					 )
				{
					// These properties feed cached resolved values (ImageTransparentColorResolved,
					// DisplayStyleResolved), which must be discarded.
					StyleUtils.DirtyCachedPropertyVals( this );
				}

				// Set the TextBox's ReadOnly to true if the ReadOnly is true.
				// 
				if ( propId == PropertyID.ReadOnly && this.ControlEditor.IsInEditMode )
					this.ControlEditor.TextBox.ReadOnly = this.ReadOnly;
			}

			#endregion // OnPropChanged
			
			#region Events

			/// <summary>
			/// Keys for the control's Events list; each handler is stored by reference identity.
			/// </summary>
			private static readonly object EVENT_VALUECHANGED				= new object();
			internal static readonly object EVENT_TEXTCHANGED				= new object();
			private static readonly object EVENT_BEFOREENTEREDITMODE		= new object();
			private static readonly object EVENT_BEFOREEXITEDITMODE			= new object();
			private static readonly object EVENT_AFTERENTEREDITMODE			= new object();
			private static readonly object EVENT_AFTEREXITEDITMODE			= new object();

			/// <summary>
			/// Occurs when the Value of the object has changed.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_E_ValueChanged")]
			public event EventHandler ValueChanged	
			{
				add		{ this.Events.AddHandler(EVENT_VALUECHANGED, value); }
				remove	{ this.Events.RemoveHandler(EVENT_VALUECHANGED, value); }
			}

			/// <summary>
			/// Occurs before the object is about to be put into edit mode.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_E_BeforeEnterEditMode")]
			public event CancelEventHandler BeforeEnterEditMode
			{
				add		{ this.Events.AddHandler(EVENT_BEFOREENTEREDITMODE, value); }
				remove	{ this.Events.RemoveHandler(EVENT_BEFOREENTEREDITMODE, value); }
			}

			/// <summary>
			/// Occurs before the object is about to be taken out of edit mode.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_E_BeforeExitEditMode")]
			public event BeforeExitEditModeEventHandler BeforeExitEditMode
			{
				add		{ this.Events.AddHandler(EVENT_BEFOREEXITEDITMODE, value); }
				remove	{ this.Events.RemoveHandler(EVENT_BEFOREEXITEDITMODE, value); }
			}

			/// <summary>
			/// Occurs after the object has been put into edit mode.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_E_AfterEnterEditMode")]
			public event EventHandler AfterEnterEditMode
			{
				add		{ this.Events.AddHandler(EVENT_AFTERENTEREDITMODE, value); }
				remove	{ this.Events.RemoveHandler(EVENT_AFTERENTEREDITMODE, value); }
			}

			/// <summary>
			/// Occurs after the object has been taken out of edit mode.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_E_AfterExitEditMode")]
			public event EventHandler AfterExitEditMode
			{
				add		{ this.Events.AddHandler(EVENT_AFTEREXITEDITMODE, value); }
				remove	{ this.Events.RemoveHandler(EVENT_AFTEREXITEDITMODE, value); }
			}

			/// <summary>
			/// Raises the ValueChanged event.
			/// </summary>
			/// <param name="e">EventArgs associated with the event.</param>
			protected internal virtual void FireValueChanged(EventArgs e)
			{
				EventHandler handler = (EventHandler)this.Events[EVENT_VALUECHANGED];

				if (handler != null)
					handler(this, e);
			}

			/// <summary>
			/// Raises the BeforeEnterEditMode event.
			/// </summary>
			/// <param name="e">CancelEventArgs containing the event data.</param>
			protected internal virtual void FireBeforeEnterEditMode(CancelEventArgs e)
			{
				CancelEventHandler handler = (CancelEventHandler)this.Events[EVENT_BEFOREENTEREDITMODE];

				if (handler != null)
					handler(this, e);
			}

			/// <summary>
			/// Raises the BeforeExitEditMode event.
			/// </summary>
			/// <param name="e">BeforeExitEditModeEventArgs containing the event data.</param>
			protected internal virtual void FireBeforeExitEditMode(BeforeExitEditModeEventArgs e)
			{
				// When a handler cancels leaving edit mode, focus must come back to this control.
				// Only one control at a time can hold that pending cancel.
				BeforeExitEditModeEventHandler handler = (BeforeExitEditModeEventHandler)this.Events[EVENT_BEFOREEXITEDITMODE];

				if (handler == null) 
					return;

				handler(this, e);

				if (!e.Cancel) 
					return;

				// Another control already has a pending cancelled edit mode, so don't cancel.
				// 
				if (EmbeddableEditorBase.pendingCanceledEditModeControl != null && EmbeddableEditorBase.pendingCanceledEditModeControl != this)
				{
					e.Cancel = false;
					return;
				}

				// Cleared again at the end of OnEnter, once focus has actually returned to this
				// control.
				EmbeddableEditorBase.pendingCanceledEditModeControl = this;

				if (!this.Disposing && !this.IsDisposed && this.IsHandleCreated)
				{
					// Select is posted rather than called, because focus is still changing while
					// this event runs. The handle check is needed because BeginInvoke requires a
					// live handle.
					this.BeginInvoke(new MethodInvoker(this.Select));
				}
			}

			/// <summary>
			/// Raises the AfterEnterEditMode event.
			/// </summary>
			/// <param name="e">EventArgs containing the event data.</param>
			protected internal virtual void FireAfterEnterEditMode(EventArgs e)
			{
				EventHandler handler = (EventHandler)this.Events[EVENT_AFTERENTEREDITMODE];

				if (handler != null)
					handler(this, e);
			}

			/// <summary>
			/// Raises the AfterExitEditMode event.
			/// </summary>
			/// <param name="e">EventArgs containing the event data.</param>
			protected internal virtual void FireAfterExitEditMode(EventArgs e)
			{
				EventHandler handler = (EventHandler)this.Events[EVENT_AFTEREXITEDITMODE];

				if (handler != null)
					handler(this, e);
			}

			#endregion // Events

			#region Event Delegates

			#region ValueChangedEventHandler

			/// <summary>
			/// The ValueChangedEventHandler delegate.
			/// </summary>
			protected EventHandler ValueChangedEventHandler
			{
				get
				{
					if (this.valueChangedEventHandler == null)
						this.valueChangedEventHandler = new System.EventHandler(this.OnValueChanged);

					return this.valueChangedEventHandler;
				}
			}

			private void OnValueChanged(object sender, EventArgs args)
			{
				this.OnValueChanged(args);
			}

			/// <summary>
			/// Called when the Value of the object changes.
			/// </summary>
			/// <param name="args">EventArgs associated with the event.</param>
			protected virtual void OnValueChanged(EventArgs args)
			{
				// The current edit text is read here, though only the value and old text are used.
				string text = this.ControlEditor.CurrentEditText;
				object value = this.ControlEditor.Value;
				string oldText = this.GetText();

				try
				{
					if (value != null)
					{
						// If we had an empty string, and nullable is true, then make it null
						//
						if (value.ToString() == string.Empty && this.Nullable)
							this.SetText(null);
						else
							this.SetText(value.ToString());
					}
					else
						this.SetText(this.NullText);
				}
				finally
				{
					// Events fire only when the text really changed. They fire in the finally
					// block, so they run even if SetText throws.
					if (value != null && value.ToString() != oldText)
					{
						// Programmatic Text assignments do not mark the control as modified; only
						// editor-driven changes do.
						if ( !this.methodInProgressFlags.inTextPropertySet )
						{
							this.Modified = true;
						}

						this.OnTextChanged(EventArgs.Empty);
						this.FireValueChanged(args);
					}
				}
			}

			#endregion //ValueChangedEventHandler

			#region BeforeEnterEditModeEventHandler

			/// <summary>
			/// The BeforeEnterEditModeEventHandler delegate.
			/// </summary>
			protected CancelEventHandler BeforeEnterEditModeEventHandler
			{
				get
				{
					if (this.beforeEnterEditModeEventHandler == null)
						this.beforeEnterEditModeEventHandler = new System.ComponentModel.CancelEventHandler(this.OnBeforeEnterEditMode);

					return this.beforeEnterEditModeEventHandler;
				}
			}

			private void OnBeforeEnterEditMode(object sender, CancelEventArgs args)
			{
				this.OnBeforeEnterEditMode(args);
			}

			/// <summary>
			/// Called before the object is about to be put into edit mode.
			/// </summary>
			/// <param name="args">CancelEventArgs containing the event data.</param>
			protected virtual void OnBeforeEnterEditMode(CancelEventArgs args)
			{
				// After one cancel, edit mode stays refused while useBaseFocused is set, which is
				// only during Focus(). Each Focus() call also clears hasCancelledEnterEditMode
				// before focusing.
				if ( this.useBaseFocused && this.hasCancelledEnterEditMode )
				{
					args.Cancel = true;
					return;
				}

				this.FireBeforeEnterEditMode(args);

				if ( args.Cancel )
					this.hasCancelledEnterEditMode = true;
			}

			#endregion //BeforeEnterEditModeEventHandler

			#region BeforeExitEditModeEventHandler

            /// <summary>
            /// The BeforeExitEditModeEventHandler delegate.
            /// </summary>
            protected BeforeExitEditModeEventHandler BeforeExitEditModeEventHandler
            {
                get
                {
                    if (this.beforeExitEditModeEventHandler == null)
                        this.beforeExitEditModeEventHandler = new BeforeExitEditModeEventHandler(this.OnBeforeExitEditMode);

                    return this.beforeExitEditModeEventHandler;
                }
            }

            private void OnBeforeExitEditMode(object sender, BeforeExitEditModeEventArgs args)
            {
                this.OnBeforeExitEditMode(args);
            }

            /// <summary>
            /// Called before the object is about to be taken out of edit mode.
            /// </summary>
            /// <param name="args">BeforeExitEditModeEventArgs containing the event data.</param>
            protected virtual void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
            {
                // Always-in-edit-mode controls never leave edit mode. The exit is cancelled before
                // handlers run or the selection is cached.
                if (this.AlwaysInEditMode)
                {
                    args.Cancel = true;
                    return;
                }

                // Save the selection so that we can restore it later when the focus
                // comes back.
                // 
                if ( this.ControlEditor.SupportsSelectableText )
                {
                    // The selection is cached before exit so RestorePreviousSelection can put it
                    // back the next time edit mode is entered.
                    this.cachedSelStart  = this.ControlEditor.SelectionStart;
                    this.cachedSelLength = this.ControlEditor.SelectionLength;
                }

                this.FireBeforeExitEditMode(args);
            }

			#endregion //BeforeExitEditModeEventHandler

			#region AfterEnterEditModeEventHandler

			/// <summary>
			/// The AfterEnterEditModeEventHandler delegate.
			/// </summary>
			protected EventHandler AfterEnterEditModeEventHandler
			{
				get
				{
					if (this.afterEnterEditModeEventHandler == null)
						this.afterEnterEditModeEventHandler = new System.EventHandler(this.OnAfterEnterEditMode);

					return this.afterEnterEditModeEventHandler;
				}
			}

			private void OnAfterEnterEditMode(object sender, EventArgs args)
			{
				this.OnAfterEnterEditMode(args);
			}

			/// <summary>
			/// Called after the object has been put into edit mode.
			/// </summary>
			/// <param name="args">EventArgs containing the event data.</param>
			protected virtual void OnAfterEnterEditMode(EventArgs args)
			{
                // The textbox may have a forced hidden selection, so set it back to the required value.
                if (this.AlwaysInEditMode && this.ControlEditor.TextBox.HideSelection != this.hideSelection)
                {
                    // Brings the TextBox's HideSelection back into line with the control's
                    // setting.
                    this.ControlEditor.TextBox.HideSelection = this.hideSelection;
                }

                // Set the name of the text box so that accessibility tools can pick it up.
                //
                this.ControlEditor.TextBox.AccessibleName = this.AccessibilityObject.Name;

                // Paints synchronously so the control's display is current before
                // AfterEnterEditMode handlers run.
                this.Update();

				this.FireAfterEnterEditMode(args);
			}

			#endregion //AfterEnterEditModeEventHandler

			#region AfterExitEditModeEventHandler

			/// <summary>
			/// The AfterExitEditModeEventHandler delegate.
			/// </summary>
			protected EventHandler AfterExitEditModeEventHandler
			{
				get
				{
					if (this.afterExitEditModeEventHandler == null)
						this.afterExitEditModeEventHandler = new System.EventHandler(this.OnAfterExitEditMode);

					return this.afterExitEditModeEventHandler;
				}
			}

			private void OnAfterExitEditMode(object sender, EventArgs args)
			{
				this.OnAfterExitEditMode(args);
			}

			/// <summary>
			/// Called after the object has been taken out of edit mode.
			/// </summary>
			/// <param name="args">EventArgs containing the event data.</param>
			protected virtual void OnAfterExitEditMode(EventArgs args)
			{
				this.FireAfterExitEditMode(args);
			}

			#endregion //AfterExitEditModeEventHandler
			
			#region EditorKeyDown

			/// <summary>
			/// The EditorKeyDown delegate.
			/// </summary>
			protected KeyEventHandler EditorKeyDownEventHandler
			{
				get
				{
					if (this.editorKeyDownEventHandler == null)
						this.editorKeyDownEventHandler = new System.Windows.Forms.KeyEventHandler(this.OnEditorKeyDown);

					return this.editorKeyDownEventHandler;
				}
			}

			private void OnEditorKeyDown(object sender, KeyEventArgs args)
			{
				this.OnEditorKeyDown(args);
			}

			/// <summary>
			/// Called when a key is depressed.
			/// </summary>
			/// <param name="args">KeyEventArgs that contains the event data.</param>
			protected virtual void OnEditorKeyDown(KeyEventArgs args)
			{
				// Raising the control's own KeyDown first lets user handlers mark the key handled
				// and stop the tab and editor logic below.
				this.OnKeyDown(args);

				if ( args.Handled )
					return;

				// SHIFT+TAB behaves like TAB does.
				//
				bool isTabKey = args.KeyData == Keys.Tab || args.KeyData == ( Keys.Tab | Keys.Shift );

				if ( isTabKey )
				{
					EditorWithText editor = this.ControlEditor;

					// A multiline control that accepts tabs keeps the tab as text.
					if ( this.IsMultiline && this.GetAcceptsTab() )
						return;

					// If the editor refuses to leave edit mode, for example because a
					// BeforeExitEditMode handler cancels, the tab is swallowed and focus stays
					// put.
					if ( editor.IsInEditMode && !this.alwaysInEditMode && !this.ControlEditor.ExitEditMode(false, true) )
						return;

					try
					{
						// While this flag is set, the Focus call and the dialog-key processing do
						// not push the control back into edit mode through OnGotFocus. The finally
						// block always clears it.
						this.dontEnterEditModeOnFocus = true;

						if ( this.Focus() )
						{
							args.Handled = this.ProcessDialogKey( args.KeyData );

							// The dialog key may shift the focus back to this control. In that case
							// we need to retrigger the enter edit mode.
							//
							if ( this.Focused )
								this.OnGotFocusHelper();
						}
					}
					finally
					{
						this.dontEnterEditModeOnFocus = false;
					}

					return;
				}

				// Keys other than Tab go on to the editor's own handling.
				IEmbeddableTextBoxListener editLinesSelectorListener = this.ControlEditor;

				editLinesSelectorListener.OnKeyDown(args);

			}

			#endregion //EditorKeyDown

			#region EditorKeyPress

			/// <summary>
			/// The EditorKeyPress delegate.
			/// </summary>
			protected KeyPressEventHandler EditorKeyPressEventHandler
			{
				get
				{
					if (this.editorKeyPressEventHandler == null)
						this.editorKeyPressEventHandler = new System.Windows.Forms.KeyPressEventHandler(this.OnEditorKeyPress);

					return this.editorKeyPressEventHandler;
				}
			}

			private void OnEditorKeyPress(object sender, KeyPressEventArgs args)
			{
				this.OnEditorKeyPress(args);
			}

			/// <summary>
			/// Called when a key is depressed and released (only character keys).
			/// </summary>
			/// <param name="args">KeyPressEventArgs that contains the event data.</param>
			protected virtual void OnEditorKeyPress(KeyPressEventArgs args)
			{
				this.OnKeyPress(args);
			}

			#endregion //EditorKeyPress

			#region EditorKeyUp

			/// <summary>
			/// The EditorKeyUp delegate.
			/// </summary>
			protected KeyEventHandler EditorKeyUpEventHandler
			{
				get
				{
					if (this.editorKeyUpEventHandler == null)
						this.editorKeyUpEventHandler = new System.Windows.Forms.KeyEventHandler(this.OnEditorKeyUp);

					return this.editorKeyUpEventHandler;
				}
			}

			private void OnEditorKeyUp(object sender, KeyEventArgs args)
			{
				this.OnEditorKeyUp(args);
			}

			/// <summary>
			/// Called when a key is released.
			/// </summary>
			/// <param name="args">KeyEventArgs that contains the event data.</param>
			protected virtual void OnEditorKeyUp(KeyEventArgs args)
			{
				this.OnKeyUp(args);
			}

			#endregion //EditorKeyUp

			#region EditorMouseDown/EditorMouseUp
            
			/// <summary>
			/// The EditorMouseDown delegate.
			/// </summary>
			protected EmbeddableMouseDownEventHandler EditorMouseDownEventHandler
			{
				get
				{
					if ( this.editorMouseDownEventHandler == null )
						this.editorMouseDownEventHandler = new EmbeddableMouseDownEventHandler( this.OnEditorMouseDown );
                    
					return this.editorMouseDownEventHandler;
				}
			}

            
			/// <summary>
			/// The EditorMouseUp delegate.
			/// </summary>
			protected EmbeddableMouseEventHandler EditorMouseUpEventHandler
			{
				get
				{
					if ( this.editorMouseUpEventHandler == null )
						this.editorMouseUpEventHandler = new EmbeddableMouseEventHandler( this.OnEditorMouseUp );
                                
					return this.editorMouseUpEventHandler;
				}
			}
            
			private void OnEditorMouseDown( object sender, EmbeddableMouseDownEventArgs e )
			{
				try
				{
					// The flag is set and cleared in the same call, so it is never true when this
					// method returns.
					this.bypassMouseHandlingValue = true;
				}
				finally
				{
					this.bypassMouseHandlingValue = false;
				}
			}
            
			private void OnEditorMouseUp( object sender, EmbeddableMouseEventArgs e )
			{
				try
				{
					this.bypassMouseHandlingValue = true;
				}
				finally
				{
					this.bypassMouseHandlingValue = false;
				}
			}
            
			internal void HookIntoEditorMouseEvents( EmbeddableUIElementBase element )
			{
				element.MouseDown	+= this.EditorMouseDownEventHandler;
				element.MouseUp		+= this.EditorMouseUpEventHandler;
			}
            
			internal void UnhookFromEditorMouseEvents( EmbeddableUIElementBase element )
			{
				element.MouseDown	-= this.EditorMouseDownEventHandler;
				element.MouseUp		-= this.EditorMouseUpEventHandler;
			}

			internal bool BypassMouseHandling
			{
				get { return this.bypassMouseHandlingValue; }
			} 
            
			#endregion //EditorMouseDown/EditorMouseUp
	
			#endregion // Event Delegates
			
			#region BackColor Overrides

			/// <summary>
			/// Gets or sets the BackColor of the control.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Browsable(false)]
			public override Color BackColor
			{
				get
				{   
					return base.BackColor;
				}
                
				set
				{
					base.BackColor = value;

					// While initializing, the designer sets BackColor and Appearance separately.
					// Copying between them then could overwrite the serialized appearance.
					if (!this.isInitializing)
					{
						// Keep the BackColor property in sync with the appearance.
						//
						this.Appearance.BackColor = value;
					}
				}
			}

			#endregion //BackColor Overrides

			#region BackgroundImage Override

			/// <summary>
			/// Gets or sets the background image displayed in the control.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Browsable(false)]
			public override System.Drawing.Image BackgroundImage
			{
				get
				{
					return base.BackgroundImage;
				}
				set
				{
					base.BackgroundImage = value;

					// BackgroundImage, ForeColor and Cursor are mirrored into Appearance, which is
					// what actually drives rendering. Reading Appearance here creates it if
					// needed.
					this.Appearance.ImageBackground = value;
				}
			}

			#endregion //BackgroundImage Override

			#region ForeColor Override

			/// <summary>
			/// Gets or sets the ForeColor of the control.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Browsable(false)]
			public override Color ForeColor
			{
				get
				{
					return base.ForeColor;
				}
				set
				{
					base.ForeColor = value;

					// Update the value in the Appearance object
					// 
					this.Appearance.ForeColor = value;
				}
			}

			#endregion //ForeColor Override

			#region Cursor Overrides
			/// <summary>
			/// Gets or sets the cursor that is displayed when the mouse pointer is over the control.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			[Browsable(false)]
			public override Cursor Cursor
			{
				get { return base.Cursor; }
				set
				{
					base.Cursor = value;

					this.Appearance.Cursor = value;
				}
			}
			#endregion //Cursor Overrides

			#region Methods

			#region AppendText

			/// <summary>
			/// Appends the text to the end of the existing text
			/// </summary>
			/// <param name="text">Text to append</param>
			public void AppendText(string text)
			{
				// An empty or null string changes nothing and raises no events.
				if (text == null || text.Length == 0) 
					return;

				string oldText = this.Text == null ? text : (this.Text += text);
				
				// Appended text is truncated so the total length does not exceed MaxLength.
				if (oldText.Length > this.MaxLength)
					oldText = oldText.Substring(0, this.MaxLength);

				this.Text = oldText;

				// The caret moves to the end of the text. In edit mode this goes to the live
				// editor; otherwise the cached selection is updated so the caret lands there on
				// the next edit.
				if ( this.ControlEditor.SupportsSelectableText )
				{
					if ( this.ControlEditor.IsInEditMode )
					{
						this.SelectionStart = this.Text.Length;
						this.SelectionLength = 0;
					}
					else
					{
						this.cachedSelStart = this.Text.Length;
						this.cachedSelLength = 0;
					}
				}
			}

			#endregion //AppendText
	
			#region Clear

			/// <summary>
			/// Clears the contents of the control
			/// </summary>
			public void Clear()
			{
				// Clears the TextBox too while editing, so its undo state and contents match.
				this.Text = String.Empty;
				if ( this.ControlEditor.IsInEditMode )
					this.ControlEditor.TextBox.Clear();
			}

			#endregion //Clear

			#region ClearUndo

			/// <summary>
			/// Clears the undo buffer.
			/// </summary>
			public void ClearUndo()
			{
				// Undo, clipboard and Select calls act directly on the editor's TextBox. Outside
				// edit mode they act on that TextBox as it stands, not on the control's cached
				// text or selection.
				this.ControlEditor.TextBox.ClearUndo();
			}

			#endregion //ClearUndo
	
			#region Copy

			/// <summary>
			/// Copies the currently selected text in the edit control to the Clipboard.
			/// </summary>
			public void Copy()
			{
				this.ControlEditor.TextBox.Copy();
			}

			#endregion //Copy

			#region Cut

			/// <summary>
			/// Moves the current selection to the Clipboard.
			/// </summary>
			public void Cut()
			{
				this.ControlEditor.TextBox.Cut();
			}

			#endregion //Cut

			#region Paste

			/// <summary>
			/// Replaces the current selection with the contents of the Clipboard.
			/// </summary>
			public void Paste()
			{
				this.ControlEditor.TextBox.Paste();
			}

			#endregion //Paste

			#region Select

			/// <summary>
			/// Selects a range of text in the edit control.
			/// </summary>
			/// <param name="start"></param>
			/// <param name="length"></param>
			public void Select(int start, int length)
			{
				this.ControlEditor.TextBox.Select(start, length);
			}

			#endregion //Select

			#region SelectAll

			/// <summary>
			/// Selects all text in the edit control.
			/// </summary>
			public void SelectAll()
			{
				this.cachedSelStart = 0;
				// The cached selection is always updated, so a later entry into edit mode selects
				// everything as well.
				this.cachedSelLength = this.Text == null ? 0 : this.Text.Length;

				if ( this.IsInEditMode )
					this.ControlEditor.SelectAll();
			}

			#endregion //SelectAll

			#region Undo

			/// <summary>
			/// Undoes the last edit operation in the text box.
			/// </summary>
			public void Undo()
			{
				this.ControlEditor.TextBox.Undo();
			}

			#endregion //Undo
	
			#region EnterEditMode

			internal bool EnterEditMode( bool takeFocus )
			{
				// Design surfaces never host a live TextBox.
				if (this.IsDesignMode)
					return false;

				if (this.mainElement == null || this.ControlEditor == null) 
					return false;

				// The child elements must be built first, or the embeddable element the editor
				// attaches to may not exist yet.
				this.mainElement.VerifyChildElements();

				EmbeddableUIElementBase embeddableUIElement =
					this.mainElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

				if (embeddableUIElement == null) 
					return false;

				return this.ControlEditor.EnterEditMode(embeddableUIElement, takeFocus);
			}

			#endregion // EnterEditMode

			#region Virtual methods
			internal virtual bool GetAcceptsTab()
			{
				return false;
			}
			#endregion // Virtual methods

			#region OnAppStyleChanged
			internal void OnAppStyleChanged()
			{
				// Make sure this method is called before AutoSizeControl()
				// because AutoSizeControl uses the BackColor of the control.
				// 
				this.SyncBackColor();
				this.AutoSizeControl();
			}

			#endregion // OnAppStyleChanged

			#region SyncBackColor

			/// <summary>
			/// The resolved color is assigned through the BackColor setter, which also copies it
			/// into Appearance.BackColor.
			/// </summary>
			internal void SyncBackColor()
			{
				this.BackColor = Utilities.ResolveControlBackColor(
					StyleUtils.GetMainRole(this), StyleUtils.GetResolutionOrder(this),
					this.HasAppearance ? this.Appearance : null, this.backColorInternal);
			}

			#endregion // SyncBackColor

			#endregion // Methods

            #region ControlEditor

            // The editor is created when it is first accessed.
            //
            internal EditorWithText ControlEditor
            {
                get
                {
                    // Created lazily, and never while disposing, so teardown cannot bring a new
                    // editor into existence.
                    if (this.controlEditor == null && !this.Disposing)
                    {
                        this.controlEditor = this.CreateEditorWithText();
                        // Switched off on the editor; the control's own MaxLength setter applies
                        // the limit to the TextBox while editing.
                        this.controlEditor.ValidateMaxLength = false;

                        // The GotFocus handler is removed again in Dispose before the editor is
                        // disposed.
                        this.controlEditor.TextBox.GotFocus += new EventHandler( OnEditorTextBoxGotFocus );

                        this.OnEditorCreated(this.controlEditor, true);
                    }

                    return this.controlEditor;
                }
            }

            #endregion //ControlEditor

            #region ProvidedEditor

            internal EditorWithText ProvidedEditor
            {
                get 
                {
                    // Returns null while disposing rather than cloning a new editor.
                    if ( this.Disposing )
                        return null;

                    if (this.providedEditor == null)
                    {
                        // Clones the control editor for use through IProvidesEmbeddableEditor,
                        // bound to this control's owner. It is a separate editor, so editing
                        // through it does not disturb the control's own edit state.
                        this.providedEditor = this.ControlEditor.Clone(this.Owner) as EditorWithText;
                        this.OnEditorCreated(this.providedEditor, false);
                    }

                    return this.providedEditor;
                }
            }

			#endregion //ProvidedEditor

			#region GetControlUIElement

			internal UIElement GetControlUIElement()
			{
				return this.ControlUIElement;
			}

			#endregion // GetControlUIElement

			#region Owner

			internal EmbeddableEditorOwnerBase Owner
			{
				get 
				{

					// If we didn't have an owner, create one.
					//
					if (this.embeddableOwner == null)
						this.embeddableOwner = this.CreateOwner();

					return this.embeddableOwner; 
				}
			}

			#endregion //Owner

			#region ParentForm

			internal System.Windows.Forms.Form ParentForm 
			{
				get 
				{
					// The form is looked up once and cached. If the control later moves to another
					// form, this value is not refreshed.
					if (this.parentForm == null) 
						this.parentForm = GetParentForm(this);

					return this.parentForm; 

				}
			}

			#endregion //ParentForm

			#region ImageTransparentColorResolved

			internal Color ImageTransparentColorResolved
			{
				get
				{
					object temp;
					if (StyleUtils.GetCachedPropertyVal(this, StyleUtils.CachedProperty.ImageTransparentColor, out temp) == false)
						temp = StyleUtils.CachePropertyValue(this, StyleUtils.CachedProperty.ImageTransparentColor, this.ImageTransparentColor,
							Color.Transparent, Color.Transparent);

					return (Color)temp;
				}
			}

			#endregion // ImageTransparentColorResolved

			#region OverflowIndicatorImage

			/// <summary>
			/// Returns/sets the image used to indicate that the text of the editor is not completely visible. 
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_OverflowIndicatorImage")]
			[LocalizedCategory("LC_Appearance")]
			[DefaultValue( null )]
			public Image OverflowIndicatorImage
			{
				get
				{
					return this.overflowIndicatorImage;
				}
				set
				{
					if ( value != this.overflowIndicatorImage )
					{
						this.overflowIndicatorImage = value;

						// Before the handle exists there is no layout to dirty; the first layout
						// will pick up the change.
						if ( this.IsHandleCreated && null != this.ControlUIElement )
							this.ControlUIElement.DirtyChildElements( true );

						this.NotifyPropChange( PropertyID.OverflowIndicatorImage );
					}
				}
			}

			/// <summary>
			/// Returns whether the OverflowIndicatorImage has been set.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable( false )]
			public bool HasOverflowIndicatorImage
			{
				get
				{
					return null != this.overflowIndicatorImage;
				}
			}

			/// <summary>
			/// Returns whether the OverflowIndicatorImage should be serialized.
			/// </summary>
			/// <returns></returns>
			protected bool ShouldSerializeOverflowIndicatorImage( )
			{
				return this.HasOverflowIndicatorImage;
			}

			/// <summary>
			/// Resets OverflowIndicatorImage to default value.
			/// </summary>
			[EditorBrowsable( EditorBrowsableState.Advanced)]
			public void ResetOverflowIndicatorImage( )
			{
				if ( this.HasOverflowIndicatorImage )
				{
					this.overflowIndicatorImage = null;

					if ( null != this.ControlUIElement )
						this.ControlUIElement.DirtyChildElements( true );

					this.NotifyPropChange( PropertyID.OverflowIndicatorImage );
				}
			}
 

			#endregion // OverflowIndicatorImage

			#region ShowOverflowIndicator

			/// <summary>
			/// Returns/sets whether the text editor should show overflow indicators when
			/// the entire text is not visible.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_ShowExpansionIndicator")]
			[LocalizedCategory("LC_Behavior")]
			[DefaultValue( false )]
			public bool ShowOverflowIndicator
			{
				get
				{
					return this.showOverflowIndicator;
				}
				set
				{
					if ( value != this.showOverflowIndicator )
					{
						this.showOverflowIndicator = value;

						if ( this.IsHandleCreated && null != this.ControlUIElement )
							this.ControlUIElement.DirtyChildElements( true );

						this.NotifyPropChange( PropertyID.ShowOverflowIndicator );
					}
				}
			}

			#endregion // ShowOverflowIndicator
            
			#region CharacterCasing

			/// <summary>
			/// Specifies whether the Editor should change characters to lower case, upper case, or leave them unchanged.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_CharacterCasing")]
			[LocalizedCategory("LC_Behavior")]
			public CharacterCasing CharacterCasing
			{
				get { return this.characterCasing; }
				set
				{
					if (value != this.characterCasing)
					{
						// An undefined enum value is rejected before anything changes.
						if (!Enum.IsDefined(typeof(CharacterCasing), value))
							throw new InvalidEnumArgumentException("CharacterCasing", (int)value, typeof(CharacterCasing));

						this.characterCasing = value;

						this.NotifyPropChange(PropertyID.CharacterCasing);

						// Update the TextBox, as well.
						//	
						if ( this.ControlEditor.IsInEditMode )
							this.ControlEditor.TextBox.CharacterCasing = value;
						// Ensure we paint the control to reflect the value when not in edit mode.
						//
						else
							this.ControlUIElement.DirtyChildElements();
					}
				}
			}

			#endregion //CharacterCasing

			#region MaxLength

			/// <summary>
			/// Specifes the maximum allowable length of the text string.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_MaxLength")]
			[LocalizedCategory("LC_Behavior")]
			public int MaxLength
			{
				get { return this.maxLength; }

				set
				{
					if (value != this.maxLength)
					{
						// Negative limits are rejected. Zero is accepted and passed through
						// unchanged.
						if (value < 0)
							throw new ArgumentException( "MaxLength", SR.GetString("LER_TextEditorControlBase_MaxLength_Exception") );

						this.maxLength = value;

						this.NotifyPropChange(PropertyID.MaxLength);

						// Update the TextBox, as well.
						//	
						if ( this.ControlEditor.IsInEditMode )
							this.ControlEditor.TextBox.MaxLength = value;
					}
				}
			}

			#endregion //MaxLength

			#region NullText

			/// <summary>
			/// Determines the text value of the NullText that is displayed in the control.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_NullText")]
			[LocalizedCategory("LC_Appearance")]
			[Localizable(true)]
			public string NullText
			{
				get { return this.nullTextValue; }

				set
				{
					if (value != this.nullTextValue)
					{
						this.nullTextValue = value;

						// The elements are dirtied only after the handle exists.
						if ( this.IsHandleCreated )
							this.ControlUIElement.DirtyChildElements(true);

						this.NotifyPropChange(PropertyID.NullText);
					}
				}
			}
			#endregion // NullText
			
			#region SelectedText

			/// <summary>
			/// Specifies the text that is selected within the control.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable( false )]
			public string SelectedText 
			{
				get
				{
					if ( this.ControlEditor.IsInEditMode )
						return this.ControlEditor.SelectedText;

					string text	 = this.Text;
					int selStart = this.SelectionStart;
					int selEnd	 = this.SelectionLength;

					// Clamps the cached start and length to the current text, because the text may
					// have changed since they were cached.
					Utilities.VerifySelStartAndSelLength( text, ref selStart, ref selEnd );

					return text.Substring( selStart, selEnd);
				}
				set
				{
					bool editModeOn = this.ControlEditor.IsInEditMode;
					// The old value is read first so that assigning the same selected text does
					// nothing.
					string oldValue = this.SelectedText;

					if (value != oldValue)
					{
						if ( editModeOn )
						{
							this.ControlEditor.SelectedText = value; 
						}
						else
						{
							// Outside edit mode the selection is replaced in the stored text. The
							// caret then moves to the end of the inserted text. Example: with the
							// selection at start 2, inserting "xyz" leaves the start at 5 and the
							// length at 0.
							this.Text = Utilities.ReplaceSubString(
								this.Text, this.SelectionStart, this.SelectionLength, value );

							this.cachedSelStart += value == null ? 0 : value.Length;
							this.cachedSelLength = 0;
						}

						this.NotifyPropChange(PropertyID.SelectionStart);
					}
				}
			}

			#endregion //SelectedText

			#region SelectionStart

			/// <summary>
			/// Selection start position.
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable( false )]
			public int SelectionStart 
			{
				get 
				{ 
					if ( this.ControlEditor.IsInEditMode )
						return this.ControlEditor.SelectionStart;

					return this.cachedSelStart;
				}
				set 
				{ 
					bool editModeOn = this.ControlEditor.IsInEditMode;

					int oldValue = editModeOn ? this.ControlEditor.SelectionStart : this.cachedSelStart;
					// Negative values and unchanged values are ignored without an error.
					if (value != oldValue && value >= 0)
					{
						if (editModeOn)
							this.ControlEditor.SelectionStart  = value;
						else
						{
							this.cachedSelStart  = value;

							// Helps to keep the selection when the control gets focus.
							//
							this.hasProcessedEnter = true;
						}

						this.NotifyPropChange(PropertyID.SelectionStart);
					}
				}
			}

			#endregion //SelectionStart
	
			#region SelectionLength

			/// <summary>
			/// Selection Length
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable( false )]
			public int SelectionLength 
			{
				get 
				{
					if ( this.ControlEditor.IsInEditMode )
						return this.ControlEditor.SelectionLength;

					return this.cachedSelLength;
				}
				set 
				{ 
					bool editModeOn = this.ControlEditor.IsInEditMode;

					int oldValue = editModeOn ? this.ControlEditor.SelectionLength : this.cachedSelLength;
					if (value != oldValue && value >= 0)
					{
						if (editModeOn)
							this.ControlEditor.SelectionLength  = value;
						else
						{
							this.cachedSelLength = value;

							// Helps to keep the selection when the control gets focus.
							//
							this.hasProcessedEnter = true;
						}

						this.NotifyPropChange(PropertyID.SelectionLength);
					}
				}
			}

			#endregion //SelectionLength	

			#region AutoSize

			/// <summary>
			/// Determines if the text control automatically resizes when the font changes.
			/// </summary>
			/// <remarks>
			/// <p class="body">When the AutoSize property is true, the control will be vertically sized such that the given Font will fit.</p>
			/// </remarks>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[LocalizedDescription("LD_UltraTextEditor_P_AutoSize")]
			[LocalizedCategory("LC_Behavior")]
			[DefaultValue(true)]
			[Browsable(true)]
			public override bool AutoSize
			{
				get
				{
					return this.autoSize; 
				}

				set
				{
					if (value != this.autoSize)
					{
						this.autoSize = value;

						// Toggling the property re-runs sizing immediately. Turning AutoSize off
						// leaves the current height in place.
						AutoSizeControl();

						this.NotifyPropChange(PropertyID.AutoSize);		
					}
				}
			}

			#endregion //AutoSize

			#region BorderStyle

			/// <summary>
			/// The style of the border that surrounds the editing surface of the control.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_BorderStyle")]
			[LocalizedCategory("LC_Appearance")]
			public UIElementBorderStyle BorderStyle 
			{
				get { return this.borderStyle; }

				set
				{
					if (value != this.borderStyle)
					{
						if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
							throw new InvalidEnumArgumentException("BorderStyle", (int)value, typeof(UIElementBorderStyle));

						this.borderStyle = value;
						// Border widths are part of the autosized height, so the height is
						// recomputed with each border change.
						this.AutoSizeControl();
						this.ControlUIElement.DirtyChildElements( true );

						this.NotifyPropChange(PropertyID.BorderStyle);
					}
				}
			}

			#endregion //BorderStyle

			#region DisplayStyle

			/// <summary>
			/// The style of the display.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_DisplayStyle")]
			[LocalizedCategory("LC_Appearance")]
			public EmbeddableElementDisplayStyle DisplayStyle
			{
				get { return this.displayStyle; }

				set
				{
					if (value != this.displayStyle)
					{
						if (!Enum.IsDefined(typeof(EmbeddableElementDisplayStyle), value))
							throw new InvalidEnumArgumentException("DisplayStyle", (int)value, typeof(EmbeddableElementDisplayStyle));

						this.displayStyle = value;
						this.ControlUIElement.DirtyChildElements( true );

						this.NotifyPropChange(PropertyID.DisplayStyle);
					}
				}
			}

			#endregion //DisplayStyle

			#region CanUndo

			/// <summary>
			/// Gets a value indicating whether the user can undo the previous operation in a text box control.
			/// </summary>
			public bool CanUndo()
			{
				return this.ControlEditor.TextBox.CanUndo;
			}

			#endregion //CanUndo

			#region HideSelection

			/// <summary>
			/// HideSelection
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_HideSelection")]
			[LocalizedCategory("LC_Appearance")]
			public bool HideSelection
			{
				get
				{
					return this.hideSelection;
				}

				set
				{
					if (value != this.hideSelection)
					{
						this.hideSelection = value;

						// When in edit mode, also set the value on the text box.
						//
						if (this.ControlEditor.IsInEditMode)
						{
							this.ControlEditor.TextBox.HideSelection  = value;
						}

						this.ControlUIElement.DirtyChildElements( true ); 

						this.NotifyPropChange(PropertyID.HideSelection);
					}
				}
			}

			#endregion //HideSelection
	
			#region Modified

			/// <summary>
			/// Gets or sets a value indicating whether the text in the control has been modified by the user. 
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public virtual bool Modified
			{
				get { return this.modified; }
				set
				{
					if (value != this.modified)
					{
						this.modified = value;

						this.NotifyPropChange(PropertyID.Modified);
					}
				}
			}

			#endregion //Modified

			#region Text

			/// <summary>
			/// The text associated with the control.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_Text")]
			[LocalizedCategory("LC_Data")]
			[Bindable(true)]
			public override string Text
			{
				get
				{
					EditorWithText editor = this.ControlEditor;

					// While entering edit mode the editor's value is not yet set up, so the stored
					// text is returned instead.
					if ( ! editor.IsInEditMode || editor.IsEnteringEditMode )
					{
						// Apply casings.
						//
						if (!string.IsNullOrEmpty(this.textValue))
						{
							switch( this.CharacterCasing )
							{
								case CharacterCasing.Upper:
									this.textValue = this.textValue.ToUpper(CultureInfo.CurrentCulture);
									break;
								case CharacterCasing.Lower:
									this.textValue = this.textValue.ToLower(CultureInfo.CurrentCulture);
									break;
							}
						}

						return this.textValue ?? string.Empty;
					}

					// In edit mode return the current value of the editor.
					// 
					object val = editor.Value;

					// While editing, the editor's value is the source of truth and is copied into
					// the stored text on each read.
					if (val != null)
					{
						this.textValue = val.ToString( );
						return this.textValue;
					}

					// A null editor value shows NullText.
					if (this.textValue == null)
						this.textValue = this.NullText;

					return this.textValue;
				}
				set
				{
					// Comparison is against the raw stored text. So assigning the same string is a
					// no-op even when Text would return it cased differently.
					if (value == this.textValue)
						return;

					try
					{
						// Tells OnValueChanged, which the editor may raise during this assignment,
						// not to set Modified. The finally block always clears it.
						this.methodInProgressFlags.inTextPropertySet = true;

						// Reset the modified property before setting the value.
						//
						this.Modified = false;

						// When not in edit mode just modify the text on this instance.
						//
						if ( ! this.ControlEditor.IsInEditMode )
						{
							this.textValue = value;

							this.ControlUIElement.DirtyChildElements(true);

							this.NotifyPropChange(PropertyID.Text);

							// Outside edit mode no editor event will fire, so ValueChanged and
							// TextChanged are raised here directly.
							this.FireValueChanged(new System.EventArgs());

							this.OnTextChanged(EventArgs.Empty);

						}
						else
						{
							// Setting the editor value may already raise TextChanged through
							// OnValueChanged. This flag stops TextChanged from being raised twice.
							this.didTextChangedEventFireWhenSettingTheEditorValue = false;

							this.ControlEditor.Value = value;

							this.ControlUIElement.DirtyChildElements(true);

							this.NotifyPropChange(PropertyID.Text);

							if (!this.didTextChangedEventFireWhenSettingTheEditorValue)
							{
								this.OnTextChanged(new EventArgs());
							}
						}
					}
					finally
					{
						this.methodInProgressFlags.inTextPropertySet = false;
					}
				}
			}

			#endregion //Text

			#region Value

			/// <summary>
			/// Gets or sets the value associated with the control.
			/// </summary>
			/// <seealso cref="OnValueChanged(EventArgs)"/>
			[LocalizedDescription("LD_TextEditorControlBase_P_Value")]
			[LocalizedCategory("LC_Data")]
			[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
			[Browsable(false)]
			[Bindable(true)]
			public virtual object Value
			{
				get
				{
					// When Nullable is true, an empty text reads as a null Value.
					return this.Nullable && this.Text.Length == 0 ? null : this.Text;
				}
				set
				{
					// Both null and DBNull clear the text, so a data-bound null becomes an empty
					// string.
					if ( null == value || value == System.DBNull.Value )
						this.Text = string.Empty;
					else
						this.Text = value.ToString();
				}
			}

			#endregion //Value

			#region TextLength

			/// <summary>
			/// Gets the length of text in the control
			/// </summary>
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[Browsable(false)]
			public int TextLength
			{
				get
				{
					// While editing, the length comes from the live edit text rather than the
					// stored text.
					if ( ! this.ControlEditor.IsInEditMode )
						return this.Text == null ? 0 : this.Text.Length;
					else
						return this.ControlEditor.CurrentEditText == null ? 0 : this.ControlEditor.CurrentEditText.Length;
				}
			}

			#endregion //TextLength

			#region AlwaysInEditMode

			/// <summary>
			/// Returns/sets whether the control always is in edit mode.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_AlwaysInEditMode")]
			[LocalizedCategory("LC_Behavior")]
			public bool AlwaysInEditMode
			{
				get
				{
					return this.alwaysInEditMode;
				}
				set
				{
					if ( this.alwaysInEditMode != value )
					{
						this.alwaysInEditMode = value;

						this.NotifyPropChange( PropertyID.AlwaysInEditMode );

						// Switching on during initialization waits for EndInit. Switching off
						// leaves edit mode only when focus is outside the control, so a user who
						// is typing is not interrupted.
						if ( this.alwaysInEditMode && ! this.isInitializing )
							this.EnterEditMode( false );
						else if ( ! this.ContainsFocus )
							this.Editor.ExitEditMode( false, true );
					}
				}
			}

			#endregion // AlwaysInEditMode

			#region DefaultSize

			/// <summary>
			/// Retrieves the default size of the control.
			/// </summary>
			[Browsable(false)]
			protected override Size DefaultSize 
			{
				get { return new Size( defaultTextBasedControlWidth, defaultTextBasedControlHeight ); }
			}
			#endregion //DefaultSize

			#region Nullable

			/// <summary>
			/// Gets or sets a value indicating whether this control allows its Value property to be set to null.
			/// </summary>
			[LocalizedDescription("LD_UltraTextEditor_P_Nullable")]
			[LocalizedCategory("LC_Behavior")]
			public virtual bool Nullable
			{
				get
				{
					return this.nullable;
				}

				set
				{
					if ( value != this.nullable )
					{
						this.nullable = value;

						this.ControlUIElement.DirtyChildElements( true );

						this.NotifyPropChange( PropertyID.Nullable );
					}
				}
			}

			#endregion //Nullable

			#region IsInEditMode

			/// <summary>
			/// Returns True if the control is currently in edit mode.
			/// (read-only)
			/// </summary>
			[Browsable( false )]
			[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
			public bool IsInEditMode
			{
				get 
				{	
					// The design surface always reports not editing, even if an editor exists.
					if ( this.IsDesignMode )
						return false;

					return null != this.ControlEditor && this.ControlEditor.IsInEditMode; 
				}
			}

			#endregion //IsInEditMode

			#region Editor

			/// <summary>
			/// Returns the editor used by the text editor control.
			/// </summary>
			[Browsable( false )]
			[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
			public virtual EmbeddableEditorBase Editor
			{
				get { return this.ControlEditor; }
			}

			#endregion // Editor

			#region BackColorInternal

			/// <summary>
			/// Returns/sets the back color that is used to resolve the back color of the control.
			/// </summary>
			[Browsable(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
			[DefaultValue(typeof(System.Drawing.Color), "")]
			public System.Drawing.Color BackColorInternal
			{
				get
				{
					return this.backColorInternal; 
				}
				set
				{
					// Only a real change re-resolves the displayed BackColor.
					if (value != this.backColorInternal)
					{
						this.backColorInternal = value;

						this.SyncBackColor();
					}
				}
			}

			#endregion // BackColorInternal

			#region IsDesignMode

			internal bool IsDesignMode { get { return this.DesignMode; } }

			#endregion // IsDesignMode
		
			#region BorderStyleResolved

			internal UIElementBorderStyle BorderStyleResolved
			{
				get
				{
					// Inset is the border used when neither the control nor the app style sets
					// one.
					return StyleUtils.GetResolvedBorderStyle(this,
						StyleUtils.GetMainRole(this),
						this.borderStyle,
						UIElementBorderStyle.Inset);
				}
			}

			#endregion // BorderStyleResolved

			#region IsFocused property

			internal bool IsFocused
			{
				get
				{
					return base.Focused;
				}
			}

			#endregion // IsFocused property

			#region Member Variables

			private const UIElementBorderStyle defaultBorderStyle = UIElementBorderStyle.Default;
			private const EmbeddableElementDisplayStyle defaultDisplayStyle = EmbeddableElementDisplayStyle.Default;
			private const bool defaultAcceptsTab = false;
			private const bool defaultAcceptsReturn = false;
			private const bool defaultAutoSize = true;
			private const CharacterCasing defaultCharacterCasing = CharacterCasing.Normal;
			private const bool defaultHideSelection = true;
			/// <summary>
			/// 32767 is the default length limit; it also controls whether MaxLength is serialized.
			/// </summary>
			private const int defaultMaxLength = 32767;
			private const bool defaultAlwaysInEditMode = false;
			private const bool defaultNullable = true;
			/// <summary>
			/// Pixels added to the measured text height, top and bottom together.
			/// </summary>
			internal const int defaultTextPadding = 4;

			internal static readonly int defaultTextBasedControlWidth = 100;
			internal static readonly int defaultTextBasedControlHeight = 20;

			/// <summary>
			/// The main element of the control.
			/// </summary>
			protected UIElement mainElement;

			private EmbeddableEditorOwnerBase embeddableOwner;
			private UIElementBorderStyle borderStyle;
			private EmbeddableElementDisplayStyle displayStyle;
			private bool autoSize;

			/// <summary>
			/// The text of the control.
			/// </summary>
			protected string textValue;

			/// <summary>
			/// The text displayed when the control has no value.
			/// </summary>
			protected string nullTextValue;

			private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
			private PropertyChangedEventHandler propChangedEventHandler;
			private CharacterCasing characterCasing;
			private bool hideSelection;
			private int maxLength;

			/// <summary>
			/// True while an editor mouse message is being processed.
			/// </summary>
			protected bool bypassMouseHandlingValue;

			private bool alwaysInEditMode;
			private bool nullable;

			/// <summary>
			/// True to prevent entering edit mode when the control gets focus.
			/// </summary>
			protected bool dontEnterEditModeOnFocus;

			private bool modified;

			internal bool isInGetValue;

			private bool firstDraw;

			private MethodInProgressFlags methodInProgressFlags;

			/// <summary>
			/// Set to true while being initialized (when BeginInit is called).
			/// </summary>
			internal bool isInitializing;

			private System.Windows.Forms.Form parentForm;

			private int cachedSelStart;
			private int cachedSelLength;

			// If the last processing of the validating event was cancelled then we need
			// to restore the previous selection on the next processing of the enter event.
			// 
			internal bool wasLastValidationCancelled;

			private bool showOverflowIndicator;

			private Image overflowIndicatorImage;

			private bool hasCancelledEnterEditMode;

			private System.Drawing.Color backColorInternal;

			private bool hasProcessedEnter;

			private bool layoutToolStripOnHandleCreate;

			private object nativeWindow;

			private bool didTextChangedEventFireWhenSettingTheEditorValue;

			private bool initialTextSet;

			private string initialText;

			/// <summary>
			/// The holder of the control's appearance.
			/// </summary>
			protected AppearanceHolder controlAppearance;

			/// <summary>
			/// The holder of the null text appearance.
			/// </summary>
			protected AppearanceHolder controlNullTextAppearance;

			private EditorWithText controlEditor;
			private EditorWithText providedEditor;

			private System.EventHandler valueChangedEventHandler;
			private System.ComponentModel.CancelEventHandler beforeEnterEditModeEventHandler;
			private BeforeExitEditModeEventHandler beforeExitEditModeEventHandler;
			private System.EventHandler afterEnterEditModeEventHandler;
			private System.EventHandler afterExitEditModeEventHandler;
			private System.Windows.Forms.KeyEventHandler editorKeyDownEventHandler;
			private System.Windows.Forms.KeyPressEventHandler editorKeyPressEventHandler;
			private System.Windows.Forms.KeyEventHandler editorKeyUpEventHandler;
			private EmbeddableMouseDownEventHandler editorMouseDownEventHandler;
			private EmbeddableMouseEventHandler editorMouseUpEventHandler;

			private bool useBaseFocused;

			#endregion //Member Variables

			#region Private Methods

            #region GetText/SetText

            /// <summary>
            /// Sets the text, applying the character casing.
            /// </summary>
            protected void SetText( string text )
            {
				// Null is stored as an empty string. Upper uses ToUpper, Normal keeps the text,
				// and any other casing uses ToLower; both conversions use the current culture.
				if (null == text)
					text = string.Empty;

				switch (this.CharacterCasing)
				{
					case CharacterCasing.Upper:
						text = text.ToUpper();
						break;
					case CharacterCasing.Normal:
						break;
					default:
						text = text.ToLower();
						break;
				}

                this.textValue = text;
			
                // Text set during initialization is remembered and assigned again in EndInit. At
                // that point the full Text setter runs, with its notifications and events.
                if ( this.isInitializing && this.CanSetText )
                {
                    this.initialTextSet = true;
                    this.initialText = this.textValue;
                }
				
            }

            /// <summary>
            /// Returns the text.
            /// </summary>
            protected virtual string GetText()
            {
                return this.textValue;
            }

			#endregion GetText/SetText
                       
			#region IProvidesEmbeddableEditor.Editor

			EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
			{
				get 
				{ 
					IProvidesEmbeddableEditor provider = this;

					// provider is this, so the check is always true and the cloned editor is
					// always returned.
					return (null != provider) ? this.ProvidedEditor : null;
				}
			}
			#endregion IProvidesEmbeddableEditor.Editor
	
			#region ISupportInitialize

			void ISupportInitialize.BeginInit()
			{
				this.isInitializing = true;

				this.OnBeginInit();
			}

			void ISupportInitialize.EndInit()
			{
				// Derived initialization finishes before AlwaysInEditMode enters edit mode.
				this.OnEndInit();

				// If we are supposed to be in always edit mode then
				// put ourselves in edit mode.
				//
				if ( this.alwaysInEditMode && ! this.IsInEditMode )
					this.EnterEditMode( false );

				// isInitializing is cleared before the initial text is assigned again. The Text
				// setter then does not record it a second time, and BackColor syncing works again.
				this.isInitializing = false;

				if (this.initialTextSet)
				{
					this.initialTextSet = false;
					this.Text = this.initialText;
				}
			}

			/// <summary>
			/// Called at the start of ISupportInitialize.BeginInit() method.
			/// </summary>
			protected virtual void OnBeginInit()
			{
			}

			/// <summary>
			/// Called at the end of ISupportInitialize.EndInit() method.
			/// </summary>
			protected virtual void OnEndInit()
			{
			}

			#endregion ISupportInitialize
	
			#region OnCreateControl
			/// <summary>
			/// Called when the control is created.
			/// </summary>
			protected override void OnCreateControl()
			{
				base.OnCreateControl ();
	
				// Subscribe to our property change handler.
				//
				this.PropertyChanged += this.PropertyChangedHandler;
			
				// Make sure the height of the textbox is proper.
				//
				if ( this.AutoSize )
					this.AutoSizeControl();

				// Get our containing form and attach a handler to the activate
				// and deactivate events.
				//
				System.Windows.Forms.Form parentForm = this.ParentForm;

				// Form Activated and Deactivate are hooked so the child elements are rebuilt when
				// the form's active state changes. Dispose removes these handlers.
				if ( parentForm != null )
				{
					parentForm.Activated += new System.EventHandler( this.OnFormActivate );
					parentForm.Deactivate += new System.EventHandler( this.OnFormDeactivate );
				}

				// AlwaysInEditMode is entered here, and also on the first paint in case the layout
				// was not ready yet.
				if ( this.AlwaysInEditMode )
					this.EnterEditMode( false );

				this.SyncBackColor();
			}

			#endregion //OnCreateControl
	
			#region Dispose

			/// <summary>
			/// Releases the resources used by the control.
			/// </summary>
			/// <param name="disposing"></param>
			protected override void Dispose( bool disposing )
			{
				if ( disposing )	
				{
					// detach from the activated and deactivate events on the containing form
					System.Windows.Forms.Form parentForm = this.ParentForm;
					// Unhooking from a form that is already disposed is skipped.
					if ( null != parentForm && ! parentForm.IsDisposed )
					{
						parentForm.Activated  -= new System.EventHandler( this.OnFormActivate );
						parentForm.Deactivate -= new System.EventHandler( this.OnFormDeactivate );
					}

					if ( null != this.controlEditor && !this.controlEditor.Disposed )
					{
						// The TextBox focus handler is removed before the editor is disposed.
						this.controlEditor.TextBox.GotFocus -= new EventHandler( this.OnEditorTextBoxGotFocus );

						this.controlEditor.Dispose( );
					}

					if ( null != this.providedEditor && ! this.providedEditor.Disposed )
					{
						this.providedEditor.Dispose( );
					}

					if ( ! this.ControlUIElement.Disposed )
						this.ControlUIElement.Dispose( );

					this.PropertyChanged  -= this.PropertyChangedHandler;
				}

				base.Dispose( disposing );
			}

			#endregion //Dispose
	
			#region OnPaint
			/// <summary>
			/// Paints this control.
			/// </summary>
			/// <param name="e"> Used for the Paint event.
			/// e.ClipRectangle gets the rectangle in which to paint. </param>
			/// <seealso cref="Control.OnPaint"/>
			protected override void OnPaint(PaintEventArgs e)
			{
				base.OnPaint(e);

				// We need to enter edit mode if AlwaysInEditMode is true
				// but only do it on first draw after creation.
				//
				if ( this.firstDraw )
				{
					// Cleared before entering edit mode, so a repaint triggered by entering edit
					// mode does not try again.
					this.firstDraw = false;					

					if ( this.AlwaysInEditMode && this.ControlEditor != null && 
						! this.ControlEditor.IsInEditMode )
						this.EnterEditMode( false );
				}									
			}
			#endregion //OnPaint

			#region IsInputKey

			internal bool InternalIsInputKey( Keys keyData )
			{
				return this.IsInputKey( keyData );
			}

			/// <summary>
			/// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
			/// </summary>
			/// <param name="keyData">One of the Keys values.</param>
			/// <returns></returns>
			protected override bool IsInputKey( Keys keyData )
			{
				// Tab and Shift+Tab count as input keys, so OnEditorKeyDown can decide whether
				// they leave the control.
				if ( (keyData == Keys.Tab) ||
					keyData == (Keys.Tab | Keys.Shift))
				{
					return true;
				}
				
				return ControlEditor.IsInputKey(keyData);
			}

			/// <summary>
			/// Determines whether the specified character is an input character.
			/// </summary>
			protected override bool IsInputChar( char charCode )
			{
				// Return true only if the alt key is not being pressed.
				//
				if ( ( Control.ModifierKeys & Keys.Alt ) == Keys.Alt )
					return false;
				
				return true;
			}
       
			#endregion //IsInputKey

			#region Data management

			/// <summary>
			/// Called when the control gets focus.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected override void OnGotFocus(EventArgs e)
			{
                base.OnGotFocus( e );

                // Set during Tab handling, so focus passing through this control does not start
                // editing.
                if ( this.dontEnterEditModeOnFocus )                
                    return;

				// Prevent reentering edit mode while already entering it.
				//
				if ( this.ControlEditor.IsEnteringEditMode )
					return;

				// Focus that comes back while the control is still leaving is not turned into a
				// new edit session.
				if ( this.methodInProgressFlags.inOnLeave )
					return;
				
				this.OnGotFocusHelper();
			}
			
			private void OnGotFocusHelper()
			{
				if ( this.CanFocus )
				{
					// If we aren't already in editmode, go into editmode
					//
					if ( ! this.ControlEditor.IsInEditMode )
					{
						EmbeddableUIElementBase embeddableUIElement =
							this.ControlUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

						if (embeddableUIElement != null)
							this.ControlEditor.EnterEditMode( embeddableUIElement );

						// Don't stay in edit mode if the editor couldn't take focus.
						//
						if ( this.ControlEditor.CanFocus && ! this.ControlEditor.Focused )
						{
							this.ControlEditor.ExitEditMode( false, true );
						}
					}
					// The editor may be in edit mode even though it doesn't have
					// focus, so ensure that the textbox gets focus
					//
					else if (this.ControlEditor.CanFocus && !this.ControlEditor.Focused)
					{
						this.ControlEditor.Focus();
					}
				}

				if ( this.IsFocused )
				{
					// The editor is focused again after the current focus message finishes. This
					// is skipped only while a cancelled entry is held during Focus().
					if ( ! this.useBaseFocused || ! this.hasCancelledEnterEditMode )
						this.BeginInvoke( new System.Windows.Forms.MethodInvoker( DelayedInvokeEditorFocus ) );
				}
			}

			/// <summary>
			/// Called when the control is entered.
			/// </summary>
			/// <param name="e">EventArgs containing event data.</param>
			protected override void OnEnter(EventArgs e)
			{
				// Guard against OnEnter being called twice.
				//
				if (this.methodInProgressFlags.inOnEnter)
					return;

				try 
				{
					// Read before base.OnEnter, to tell whether focus was already here. Only a
					// fresh entry restores the cached selection.
					bool hasFocusBeforeOnEnter = this.Focused;
					this.methodInProgressFlags.inOnEnter = true;
					base.OnEnter(e);

					this.ControlUIElement.DirtyChildElements(true);

					this.ControlUIElement.VerifyChildElements( true );

					// With no child elements after layout, the control paints synchronously to
					// build them.
					if ( 0 == this.ControlUIElement.ChildElements.Count )
						this.Update();

					EmbeddableUIElementBase embeddableUIElement =
						this.ControlUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

					if ( embeddableUIElement != null && this.CanFocus && ! this.ControlEditor.IsInEditMode )
					{
						this.ControlEditor.EnterEditMode( embeddableUIElement );

						// The previous selection is restored after a cancelled validation, or when
						// a selection was set while the control was not editing.
						if ( this.wasLastValidationCancelled || ( this.hasProcessedEnter && ! hasFocusBeforeOnEnter ) )
							this.RestorePreviousSelection( );
					}
					else if ( this.wasLastValidationCancelled || this.alwaysInEditMode )
					{
						// Put focus into the TextBox after we're done processing focus.
						//
						if ( this.IsHandleCreated && this.ControlEditor.CanFocus && 
							!this.ControlEditor.Focused )
						{
							this.BeginInvoke(new MethodInvoker(
								this.DelayedInvokeEditorFocus));
						}
					}

					this.wasLastValidationCancelled = false;
				}
				finally
				{
					// Reset.
					//
					this.methodInProgressFlags.inOnEnter = false;

					// Focus has returned, so the pending cancel held by this control is released
					// for other controls to use.
					if ( EmbeddableEditorBase.pendingCanceledEditModeControl == this )
						EmbeddableEditorBase.pendingCanceledEditModeControl = null;

					this.hasProcessedEnter = true;
				}
			}

			private void DelayedInvokeEditorFocus()
			{
				// Runs later through BeginInvoke, so the control may have been disposed or lost
				// focus by then.
				if ( this.IsDisposed || this.Disposing )
					return;

				// Set the focus only when we have focus.
				//
				if ( !this.ContainsFocus )
					return;

				if ( ! this.ControlEditor.IsInEditMode )
				{
					EmbeddableUIElementBase embeddableUIElement =
						this.ControlUIElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;

					if (embeddableUIElement != null)
						this.ControlEditor.EnterEditMode( embeddableUIElement );

					// Make sure that previous selection is restored.
					//
					this.RestorePreviousSelection( );

					return;
				}

				if ( this.ControlEditor.CanFocus && ! this.ControlEditor.Focused )
					this.ControlEditor.Focus();
			}

			/// <summary>
			/// Called when the control losses focus.
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected override void OnLeave(EventArgs e)
			{
				// Avoid redundant processing.
				//
				if ( this.methodInProgressFlags.inOnLeave )
					return;

				try
				{
					this.methodInProgressFlags.inOnLeave = true;

					// Always-in-edit-mode controls keep their TextBox when focus leaves.
					if ( this.ControlEditor.IsInEditMode && !this.alwaysInEditMode )
						this.ControlEditor.ExitEditMode( false, true );
                            
					this.ControlUIElement.DirtyChildElements(true);

					base.OnLeave( e );
				}
				finally
				{
					this.methodInProgressFlags.inOnLeave = false;
				}
			}

			/// <summary>
			/// Called when the control is validating.
			/// </summary>
			/// <param name="e">CancelEventArgs containing event data.</param>
			protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
			{
				this.OnValidatingHelper( e, true );
			}

			internal void OnValidatingHelper( System.ComponentModel.CancelEventArgs e, bool callBase )
			{
				if ( callBase )
					base.OnValidating(e);

				// Remember whether validation was cancelled so the previous selection
				// can be restored when the control is entered again.
				//
				this.wasLastValidationCancelled = e.Cancel;

				// After a cancelled validation, focus stays here, so this control must be allowed
				// to enter edit mode again.
				if ( e.Cancel )
					this.dontEnterEditModeOnFocus = false;
			}

			#endregion //Data management
	
			#region EnabledChanged

			/// <summary>
			/// Raises the EnabledChanged event 
			/// </summary>
			/// <param name="e">An EventArgs that contains the event data.</param>
			protected override void OnEnabledChanged(EventArgs e)
			{
				base.OnEnabledChanged( e );

				// Disabling leaves edit mode. Enabling brings back always-in-edit-mode. It also
				// re-enters edit mode if the hidden TextBox is still the active control, so focus
				// is not left in a hidden box.
				if ( ! this.Enabled && this.IsInEditMode )
					this.ControlEditor.ExitEditMode( false, true );
				else if ( this.Enabled && this.AlwaysInEditMode && ! this.IsInEditMode )
					this.EnterEditMode( false );
				else if ( this.Enabled && !this.IsInEditMode && null != this.controlEditor.TextBox && 
					!this.controlEditor.TextBox.Visible && Infragistics.Win.Utilities.IsActiveControl( this.controlEditor.TextBox ) )
					this.EnterEditMode( false );
			}

			#endregion //EnabledChanged
	
			#region AutoSize

			/// <summary>
			/// Called when the font has changed.
			/// </summary>
			/// <param name="e"></param>
			protected override void OnFontChanged(EventArgs e)
			{
				// Sizing runs before the base raises FontChanged, so handlers see the new height.
				this.AutoSizeControl();

				if ( this.ControlUIElement != null )
					this.ControlUIElement.DirtyChildElements( true );

				base.OnFontChanged( e );
			}
		
            /// <summary>
			/// The font being used by the parent has changed.
			/// </summary>
			/// <param name="e"></param>
			protected override void OnParentFontChanged(EventArgs e)
			{
				this.AutoSizeControl();

				if ( this.ControlUIElement != null )
					this.ControlUIElement.DirtyChildElements( true );

				base.OnParentFontChanged (e);
			}

			#endregion AutoSize

			#region OnControlAdded

			/// <summary>
			/// Called when controls have been added
			/// </summary>
			/// <param name="e"></param>
			protected override void OnControlAdded(ControlEventArgs e)
			{
				// Set the name of the text box so that accessibility tools display the 
				// caption of the text editor.
				//
				if ( e.Control == this.ControlEditor.TextBox )
					e.Control.AccessibleName = this.AccessibilityObject.Name;

				base.OnControlAdded (e);
			}

			#endregion OnControlAdded

			#region Focused

			/// <summary>
			/// Returns a value indicating if the control has focus (or one of it's child controls).
			/// </summary>
			public override bool Focused
			{
				get 
				{
                    // During Focus() only the control's own focus counts. Otherwise, focus inside
                    // the editor's TextBox also counts as focused.
                    if ( this.useBaseFocused )
                        return base.Focused;
                    else if ( base.Focused )
                        return true;
                    else if ( this.HasInternalEditor && this.InternalEditor is EditorWithText
                        && ((EditorWithText)this.InternalEditor).TextBox != null && ((EditorWithText)this.InternalEditor).TextBox.Focused )
                        return true;

                    return false;
				}
			}

			#endregion //Focused

			#region Focus

			/// <summary>
			/// Sets focus to the control. 
			/// </summary>
			/// <returns>False if the control could not receive focus; otherwise, true if the call succeeded.</returns>
			public bool Focus()
			{
				// The previous flag is restored in the finally block, so nested calls keep their
				// own state.
				bool origUseBaseFocused = this.useBaseFocused;
				this.useBaseFocused = true;

				// A new explicit focus request gets another chance to enter edit mode, even after
				// an earlier cancel.
				this.hasCancelledEnterEditMode = false;

				try
				{
					return base.Focus( );
				}
				finally
				{
					this.useBaseFocused = origUseBaseFocused;
				}
			}

			#endregion // Focus

			/// <summary>
			/// Sets focus to the control.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Never)]
			protected internal override bool FocusInternal()
			{
				return this.Focus();
			}

			#region OnHandleCreated
			/// <summary>
			/// Called when the handle of the control has been created.
			/// </summary>
			protected override void OnHandleCreated( EventArgs e )
			{
				if ( this.layoutToolStripOnHandleCreate )
				{
					// The layout that was deferred in OnParentChanged runs once the handle exists,
					// posted so it runs after handle creation completes.
					this.BeginInvoke( new MethodInvoker( this.LayoutToolStripOwningOverflow ) );
					this.layoutToolStripOnHandleCreate = false;
				}

				// The message subclasser is created only when the handle is not being recreated.
				if ( ! this.RecreatingHandle )
					this.CreateSubclasser();
				
				base.OnHandleCreated( e );
			}

			#endregion //OnHandleCreated	
	
			#region OnParentChanged

			/// <summary>
			/// Raises the <see cref="Control.ParentChanged"/> event.
			/// </summary>
			/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
			protected override void OnParentChanged(System.EventArgs e)
			{
				// A stale deferred layout from a previous parent is dropped.
				this.layoutToolStripOnHandleCreate = false;

				// Lay out the owning ToolStrip when our parent is a ToolStripOverflow.
				ToolStripOverflow tempGetParentAsOverflow = Utilities.GetParent(this) as ToolStripOverflow;

				if (tempGetParentAsOverflow != null)
				{
					if ( this.IsHandleCreated )
						this.BeginInvoke( new MethodInvoker( this.LayoutToolStripOwningOverflow ) );
					else
						this.layoutToolStripOnHandleCreate = true;
				}

				base.OnParentChanged (e);
			}

			private void LayoutToolStripOwningOverflow()
			{
				ToolStripOverflow toolstripOverflow = Utilities.GetParent( this ) as ToolStripOverflow;
				if ( null == toolstripOverflow )
					return;

				try
				{
					System.Security.Permissions.ReflectionPermission reflPermission = 
						new System.Security.Permissions.ReflectionPermission( System.Security.Permissions.ReflectionPermissionFlag.MemberAccess );

					// The asserted reflection permission lets this read a non-public property. If
					// the permission is denied, the SecurityException is swallowed and no layout
					// happens.
					reflPermission.Assert();

					// ParentToolStrip is a non public property of ToolStripOverflow.
					PropertyInfo propertyInfo = typeof(ToolStripOverflow).GetProperty( "ParentToolStrip"
														, System.Reflection.BindingFlags.NonPublic |
														System.Reflection.BindingFlags.Instance   );

					if (propertyInfo != null)
					{
						ToolStrip toolstrip = propertyInfo.GetValue(toolstripOverflow, 
													System.Reflection.BindingFlags.NonPublic |
													System.Reflection.BindingFlags.Instance, 
													null, null, System.Globalization.CultureInfo.CurrentCulture ) as ToolStrip;

						if (toolstrip != null)
							toolstrip.PerformLayout();
					}
				}
				catch ( System.Security.SecurityException )
				{
				}
			}
			#endregion //OnParentChanged

			#region SelectNextControl

			internal static bool SelectNextControl ( System.Windows.Forms.Control control, bool forward )
			{
				System.Windows.Forms.Control startControl = null;

				try
				{
					// If no form can be found, or the lookup throws, the control's parent is used
					// to search for the next control.
					System.Windows.Forms.Form parentForm = GetParentForm( control );
					if ( null != parentForm )
						startControl = parentForm;
				}
				catch
				{
					startControl = control.Parent;
				}

				// If there is no parent form, then use the control.Parent.
				//
				if ( null == startControl )
					startControl = control.Parent;

				// Tab stops only, nested containers included, wrapping at the end.
				return startControl.SelectNextControl( control, forward, true, true, true);
			}

			#endregion //SelectNextControl	

			#region GetParentForm

			/// <summary>
			/// Returns the parent form of the specified control. 
			/// </summary>
			/// <param name="control">The control whose parent to find.</param>
			/// <returns></returns>
			internal static System.Windows.Forms.Form GetParentForm ( System.Windows.Forms.Control control )
			{
				if ( null == control )
					return null;

				System.Windows.Forms.Form form;
				try
				{
					// FindForm may throw for some parents; any failure is treated as having no
					// form.
					form = control.FindForm( );
				}
				catch
				{
					form = null;
				}

				return form;
			}
			#endregion // GetParentForm

			#region IsActiveForm

			internal static bool IsActiveForm ( System.Windows.Forms.Form form )
			{
				if ( null == form )
					return false;

				if ( object.ReferenceEquals( form, System.Windows.Forms.Form.ActiveForm ) )
					return true;

				// An MDI child counts as active when it is its parent's active child.
				if ( null != form.MdiParent && object.ReferenceEquals( form, form.MdiParent.ActiveMdiChild ) )
					return true;

				return false;
			}

			#endregion // IsActiveForm

			#region IsOnUserControl

			internal static bool IsOnUserControl ( System.Windows.Forms.Control control )
			{
				if ( null == control )
					return false;

				// Exceptions while walking the parent chain count as "not on a user control".
				try
				{
					System.Windows.Forms.Control currParentOrOwner = control.Parent;

					while ( null != currParentOrOwner )
					{
						if ( currParentOrOwner is System.Windows.Forms.UserControl )
							return true;

						// Go up the hierarchy.
						//
						currParentOrOwner = currParentOrOwner.Parent;
					}
				}
				catch
				{
				}

				return false;
			}
			#endregion // IsOnUserControl

			#region InternalEditor

			/// <summary>
			/// Returns the EmbeddableEditorButtonBase associated with the control.
			/// </summary>
			protected override EmbeddableEditorButtonBase InternalEditor
			{
				get
				{
					return this.ControlEditor;
				}
			}

			#endregion //InternalEditor

			#region HasInternalEditor

			/// <summary>
			/// Returns true if an internal editor has been created.
			/// </summary>
			protected override bool HasInternalEditor
			{
				get
				{
					return this.controlEditor != null;
				}
			}

			#endregion //HasInternalEditor
	
			#region ExternalEditor

			/// <summary>
			/// Returns the EmbeddableEditorButtonBase associated with the control.
			/// </summary>
			protected override EmbeddableEditorButtonBase ExternalEditor
			{
				get
				{
					return this.ProvidedEditor;
				}
			}

			#endregion //ExternalEditor

			#region HasExternalEditor

			/// <summary>
			/// Returns true if an external editor has been created.
			/// </summary>
			protected override bool HasExternalEditor
			{
				get
				{
					return this.providedEditor != null;
				}
			}

			#endregion //HasExternalEditor	

			#region EditorOwner

			/// <summary>
			/// The EmbeddableEditorOwnerBase associated with the control.
			/// </summary>
			protected override EmbeddableEditorOwnerBase EditorOwner 
			{
				get 
				{ 
					return this.Owner; 
				}
			}

			#endregion //EditorOwner

			#region SpellCheckerErrorMarkerHeight

			/// <summary>
			/// Returns the height of the spell checker error marker.
			/// </summary>
			protected internal virtual int SpellCheckerErrorMarkerHeight
			{
				get
				{
					// No marker by default; derived controls with spell checking add its height to
					// the autosize.
					return 0;
				}
			}

			#endregion // SpellCheckerErrorMarkerHeight

			#region MergeAppearance

			/// <param name="appearance">AppearanceData which will contain the cumulative results of the merge.</param>
			/// <param name="requestedProps">Specifies the valid part or parts of the supplied AppearanceData structure to update; also returns which properties were actually updated.</param>
			internal void MergeAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
 				// Same style and appearance order as ResolveAppearance, without the fallback
 				// defaults and the font step.
 				ResolutionOrderInfo appStyleResolver = StyleUtils.GetResolutionOrder( this );           
				UIRole role = StyleUtils.GetMainRole(this);

				if ( ( appStyleResolver.UseStyleBefore || appStyleResolver.UseStyleAfter )
					&& null != role )
				{
					if ( StyleUtils.IsHottracking( this ) )
						role.ResolveAppearance(
							ref appearance, ref requestedProps, RoleState.HotTracked );

					if ( this.ReadOnly == true )
						role.ResolveAppearance(
							ref appearance, ref requestedProps, RoleState.ReadOnly );
				}
                

				if ( appStyleResolver.UseStyleBefore && null != role )
				{
					role.ResolveAppearance(
						ref appearance, ref requestedProps, RoleState.Normal );
				}

				if ( this.HasAppearance && appStyleResolver.UseControlInfo )
				{
					this.Appearance.MergeData(ref appearance, ref requestedProps);
				}

				if ( ( appStyleResolver.UseStyleAfter )
					&& null != role )
				{    
					role.ResolveAppearance(
						ref appearance, ref requestedProps, RoleState.Normal );
				}
			}

			#endregion // MergeAppearance

			#region OnEditorTextBoxGotFocus
			
			private void OnEditorTextBoxGotFocus( object sender, EventArgs e )
			{
				Control parent = Utilities.GetParent( this );

				// Scrolls only the nearest auto-scrolling ancestor, so the focused editor is
				// visible.
				while ( null != parent )
				{
					ScrollableControl sc = parent as ScrollableControl;

					if ( null != sc && sc.AutoScroll )
					{
						sc.ScrollControlIntoView( this );
						break;
					}

					parent = Utilities.GetParent( parent );
				}
			}

			#endregion // OnEditorTextBoxGotFocus
            
			#region ApplyBoundsConstraints

			/// <summary>
			/// Apply min/max size constraints to a proposal.
			/// </summary>
			private void ApplyBoundsConstraints( ref Size proposedSize )
			{
				Size minimumSize	= this.MinimumSize;
				Size maximumSize	= this.MaximumSize;

				// 0 indicates no max setting in that dimension.
				//
				if ( maximumSize.Width == 0 )
					maximumSize.Width = int.MaxValue;

				if ( maximumSize.Height == 0 )
					maximumSize.Height = int.MaxValue;

				proposedSize.Width  = System.Math.Max( minimumSize.Width, System.Math.Min( proposedSize.Width, maximumSize.Width ) );
				proposedSize.Height = System.Math.Max( minimumSize.Height, System.Math.Min( proposedSize.Height, maximumSize.Height ) );
			}

			#endregion // ApplyBoundsConstraints

			#region GetPreferredSize

			/// <summary>
			/// Retrieves the size of a rectangular area into which the control can be fitted.
			/// </summary>
			/// <param name="proposedSize"></param>
			/// <returns></returns>
			public override Size GetPreferredSize(Size proposedSize)
			{
				bool ignoreWidth = false, ignoreHeight = false;
				
				// A proposed size of 0 or 1 means "unconstrained". A huge value stands in for it
				// during clamping, and the current size is used in the end.
				if ( proposedSize.Width == 0 || proposedSize.Width == 1 )
				{
					proposedSize.Width = 2000000000;
					ignoreWidth = true;
				}

				if ( proposedSize.Height == 0 || proposedSize.Height == 1 )
				{
					proposedSize.Height = 2000000000;
					ignoreHeight = true;
				}

				this.ApplyBoundsConstraints( ref proposedSize );

				Size preferredSize = proposedSize;

				Control parent = Utilities.GetParent( this );
				// In tool strips, the width is kept at the current width instead of the proposed
				// one.
				if ( ignoreWidth || parent is ToolStrip || parent is ToolStripOverflow )
					preferredSize.Width = this.Width;

				int height;
				// When autosizing, the preferred height never exceeds the computed height. For
				// example, a proposed 50 with a computed 23 gives 23.
				if ( this.ShouldAutoSizeHeightWithZoom( out height ) )
					preferredSize.Height = Math.Min( preferredSize.Height, height );
				else if ( ignoreHeight )
					preferredSize.Height = this.Height;

				this.ApplyBoundsConstraints( ref preferredSize );

				return preferredSize;
			}
			#endregion //GetPreferredSize

			#region SetBoundsCore

			/// <summary>
			/// Sets the bounds of the control.
			/// </summary>
			/// <param name="x">The x co-ordinate of the control.</param>
			/// <param name="y">The y co-ordinate of the control.</param>
			/// <param name="width">The width of the control.</param>
			/// <param name="height">The height of the control.</param>
			/// <param name="specified">A combination of <see cref="BoundsSpecified"/> values.</param>
			protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
			{
				int newHeight;
				// Any height requested by a caller is replaced by the autosized height, so the
				// control cannot be stretched vertically while AutoSize applies.
				if (this.ShouldAutoSizeHeightWithZoom(out newHeight))
					height = newHeight;

				base.SetBoundsCore(x, y, width, height, specified);
			}

			#endregion //SetBoundsCore

			#region CanSetText

			internal virtual bool CanSetText
			{
				get
				{
					return true;
				}
			}

			#endregion // CanSetText

			#region CreateSubclasser

			private void CreateSubclasser()
			{
				try
				{
					SecurityPermission permission = new SecurityPermission( SecurityPermissionFlag.UnmanagedCode );

					// The permission is asserted only where the environment allows it. A
					// SecurityException leaves the control without message answering.
					if ( Utilities.CanAssert )
						permission.Assert();

					this.CreateSubclasserUnsafe();
				}
				catch ( SecurityException )
				{
				}
			}

			private void CreateSubclasserUnsafe()
			{
				this.nativeWindow = new TextEditorControlBaseNativeWindow( this );
			}

			#endregion // CreateSubclasser

			#region RestorePreviousSelection

			internal virtual void RestorePreviousSelection()
			{
				// The cached selection goes back into the live editor, which is why editing must
				// already be active.
				if ( this.ControlEditor.SupportsSelectableText && this.ControlEditor.IsInEditMode )
				{
					this.SelectionStart = this.cachedSelStart;
					this.SelectionLength = this.cachedSelLength;
				}
			}

			#endregion // RestorePreviousSelection

			#region OnTextChanged

			/// <summary>
			/// Raises the TextChanged event.
			/// </summary>
			protected override void OnTextChanged(EventArgs e)
			{
				// Records that TextChanged fired, so the Text setter does not raise it a second
				// time.
				this.didTextChangedEventFireWhenSettingTheEditorValue = true;
				base.OnTextChanged(e);

				// Controls that hide TextChanged keep its handlers under EVENT_TEXTCHANGED.
				EventHandler handler = (EventHandler)this.Events[EVENT_TEXTCHANGED];
				if (handler != null)
					handler(this, e);
			}

			#endregion // OnTextChanged

			#region OnEditorPropertyChanged

			/// <summary>
			/// Called when a property of the editor has changed.
			/// </summary>
			protected override void OnEditorPropertyChanged(PropChangeInfo propChangeInfo)
			{
				PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

				// Editor button changes can alter the height the control needs, so the control
				// autosizes again.
				if ( trigger.PropId is EditorButtonPropertyId )
					this.AutoSizeControl();

				base.OnEditorPropertyChanged(propChangeInfo);
			}

			#endregion // OnEditorPropertyChanged

			#region Touch

			/// <summary>
			/// Called when the registration of a touch provider has changed.
			/// </summary>
			protected internal override void OnTouchProviderRegistrationChanged(ITouchProvider touchProvider, int touchProviderListVersion)
			{
				base.OnTouchProviderRegistrationChanged(touchProvider, touchProviderListVersion);
				// Touch metrics set a minimum height, so any change to touch support re-runs
				// autosizing.
				this.AutoSizeControl();
			}

			/// <summary>
			/// Called when the state of the touch provider has changed.
			/// </summary>
			protected internal override void OnTouchProviderStateChange(bool invalidate)
			{
				base.OnTouchProviderStateChange(invalidate);
				this.AutoSizeControl();
			}

			#endregion // Touch

			#endregion //Private Methods
		}
}
