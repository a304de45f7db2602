using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Reflection;
using System.IO;
using System.Media;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Win.Design;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Diagnostics;
using Infragistics.Shared.Serialization;

using Debug = System.Diagnostics.Debug;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Infragistics.Win.Misc.UltraWinValidator
{
	#region ValidatorUtilities Class

	internal static class ValidatorUtilities
	{
		
		#region IsNullOrEmpty

		// Returns true if the input value is empty based upon the input criteria.
		//
		internal static bool IsNullOrEmpty( object value, EmptyValueCriteria criteria )
		{
			// Null value or value is NullText constant and null must be empty
			//
			if ( criteria == Infragistics.Win.Misc.EmptyValueCriteria.NullOnly )
			{
				return ( value == null );
			}
	
			// Test for null and dbnull
			//
			if ( value == null || value == DBNull.Value )
			{
				return true;
			}

			// Check for minValue and Strings.
			//
			bool ret = false;
			switch( criteria )
			{
				// With Default, only null and DBNull are empty; no other value ever counts as
				// empty.
				case Infragistics.Win.Misc.EmptyValueCriteria.Default:
				{
					ret = false;
					break;
				}
				case Infragistics.Win.Misc.EmptyValueCriteria.EmptyString:
				{
					string s = value as string;

					ret = ( s != null && s.Length == 0 );
					break;
				}
				case Infragistics.Win.Misc.EmptyValueCriteria.EmptyStringAndMinValue:
				{
					// Strings
					string s = value as string;
					if ( s != null && s.Length == 0 )
						ret = true;

					// MinValue ( The Min of a date is not Min Date.  We should use type.min for all types.
					if ( !ret )
						ret = IsMinValue( value );

					break;
				}
			}

			return ret;
		}

		// Returns true if the input value is a minvalue.  ( Note - The min of a date is not Min Date.  We should use type.min for all types.	) 
		[ReflectionPermission( SecurityAction.LinkDemand)]
		private static bool IsMinValue( object value )
		{
			// Ignore null or dbnull values.
			//
			if ( value == null || value == DBNull.Value )
				return false;
            
			// For all strings, compare to empty string above.
			//
			Type t = value.GetType();
			// Works on any type with a public static MinValue field, such as int or DateTime; a
			// type without one is never treated as minimum.
			MemberInfo[] infos = t.FindMembers( System.Reflection.MemberTypes.Field, BindingFlags.Static | BindingFlags.Public, null, null );
			for( int i= 0; i < infos.Length; i++ )
			{
				FieldInfo fi = infos[i] as FieldInfo;
				if ( fi != null && fi != null && string.Equals( fi.Name , "MinValue" ) )
				{
					// Use type.min
					//
					object min = fi.GetValue( fi );
					// Object.Equals unboxes and compares by value, so a boxed int equal to
					// int.MinValue matches.
					bool isMinValue = Object.Equals( value, min );
					return isMinValue;
				}
			}
			return false;
		}

		#endregion // IsNullOrEmpty

		#region DoesPropertyExist

		// Indicates whether the input control has a property by the input name.
		//
		internal static bool DoesPropertyExist( Control control, string propertyName )
		{
			// Is the property null or empty?
			//
			if ( control == null || propertyName == null || propertyName.Length == 0 )
			{
				return false;
			}

			Type type = control.GetType();
            
			// See if the property exists
			//
			return ( type.GetProperty( propertyName ) != null );
		}

		#endregion // DoesPropertyExist

		#region HookPropertyChanged

		internal static bool HookPropertyChanged( Control control, string propertyName, bool hook, Delegate handler )
		{
			// Ignore empty properties 
			//
			if ( control == null || propertyName == null )	
				return false;

			// Append the Changed to the property name so it corresponds
			// to the event. If the event's not there, just return since 
			// there is nothing to do.	
			//
			EventDescriptorCollection events = TypeDescriptor.GetEvents( control );
			// Follows the WinForms pattern where property X raises event XChanged, e.g. Text and
			// TextChanged.
			String eventName = String.Format( "{0}Changed", propertyName );
			EventDescriptor e = events[ eventName ];
			if ( e == null )	
				return false;

			// Currently we only handle events of type EventHandler
			//
			if ( e.EventType != typeof( EventHandler ) )
				return false;

			if ( hook )	
				e.AddEventHandler( control, handler );	
			else		
				e.RemoveEventHandler( control, handler );

			// tell the caller we made it thru.
			//
			return true;
		}
		#endregion // HookPropertyChanged

		#region PlaySound

		// Plays the input sound
		//
		public static bool PlaySound( object sound )
		{
			if ( !IsValidSound( sound ) )
				return false;

			if ( sound != null )
			{
				SoundPlayer player = null;
				// A SystemSoundConstants value is accepted as valid but matches none of the cases,
				// so it returns true without playing anything.
				bool useSystemSound = sound is SystemSound || sound is SystemSounds || sound is SoundEvents;
			
				if ( sound is string || sound is Stream )
				{
					try
					{
						if ( sound is string )
						{
							player = new SoundPlayer( sound as string );
						}
						else
						{
							player = new SoundPlayer( sound as Stream );
						}

						player.Play();
						// Play runs asynchronously; the sound has already been loaded when Play
						// returns, so disposing the player does not stop it.
						player.Dispose();

						useSystemSound = false;
					}
					catch 
					{ 
						// revert to default sound
						sound = SystemSounds.Beep;
						useSystemSound = true;
					}
				}

				// otherwise, handled known system sounds
				//
				if ( useSystemSound )
				{
					SystemSound systemSound;

					if ( sound is SoundEvents )
					{
						SoundEvents soundEvents = (SoundEvents) sound;
						switch( soundEvents )
						{
							case SoundEvents.Asterisk:		systemSound = SystemSounds.Asterisk;		break;
							case SoundEvents.Exclamation:	systemSound = SystemSounds.Exclamation;		break;
							case SoundEvents.Exit:			systemSound = SystemSounds.Beep;			break;
							case SoundEvents.Hand:			systemSound = SystemSounds.Hand;			break;
							case SoundEvents.Question:		systemSound = SystemSounds.Question;		break;
							default:						systemSound = SystemSounds.Beep;			break;
						}
					}
					else
					{
						systemSound = sound as SystemSound;
					}

					// play the sound
					//
					if ( systemSound != null )
					{						
						systemSound.Play();
					}
				}
			}

			// return true for success
			//
			return true;
		}

		// Validate the input sound
		//
		public static bool IsValidSound( object value )
		{
			// IsValid true if one of these.
			//
			if ( 	value != null
					&& !( value is string )
					&& !( value is Stream )
					&& !( value is SystemSound ) 
					&& !( value is SoundEvents )
					// SystemSoundConstants should be added as well.
					//
					&& !(value is Infragistics.Win.Misc.Design.SoundEditor.SystemSoundConstants)
					)
			{
				return false;
			}

			return true;
		}

		#endregion // PlaySound

		#region GetErrorImageBounds

		// Calculate the required position of the error image.
		//
		public static Point GetErrorImageBounds( UltraValidator ultraValidator, Rectangle controlBounds )
		{
			if ( ultraValidator == null )
				throw new ArgumentNullException( "ultraValidator" );

			// TopLeft and similar alignment values are split into a horizontal part and a vertical
			// part.
			ErrorIconAlignment alignment= ultraValidator.ErrorImageAlignment;
			int imagePadding			= ultraValidator.ErrorImagePadding;
			Size imageSize				= ultraValidator.ErrorImageSizeResolved;

			// decode horizontal alignment
			HAlign hAlign				= HAlign.Default;
			switch( alignment )
			{
				case ErrorIconAlignment.TopLeft:
				case ErrorIconAlignment.MiddleLeft:
				case ErrorIconAlignment.BottomLeft:
					hAlign = HAlign.Left;
					break;
				case ErrorIconAlignment.TopRight:
				case ErrorIconAlignment.MiddleRight:
				case ErrorIconAlignment.BottomRight:
					hAlign = HAlign.Right;
					break;
			}

			// decode vertical alignment
			VAlign vAlign = VAlign.Default;
			switch( alignment )
			{
				case ErrorIconAlignment.TopLeft:
				case ErrorIconAlignment.TopRight:
					vAlign = VAlign.Top;
					break;
				case ErrorIconAlignment.MiddleLeft:
				case ErrorIconAlignment.MiddleRight:
					vAlign = VAlign.Middle;
					break;
				case ErrorIconAlignment.BottomLeft:
				case ErrorIconAlignment.BottomRight:
					vAlign = VAlign.Bottom;
					break;
			}

			
			// Top the image accordingly
			//
			int y;
			switch( vAlign )
			{
				case VAlign.Top:
				default:
				{
					// top
					y = controlBounds.Top;
					break;
				}
				case VAlign.Bottom:
				{
					// bottom
					y = controlBounds.Bottom - imageSize.Height;
					break;
				}
				case VAlign.Middle:
				{
					// middle
					y = controlBounds.Top + controlBounds.Height / 2 - imageSize.Height / 2;
					break;
				}
			}

			// Left the image accordingly
			//
			int x;
			// Padding is applied only horizontally; vertical placement lines up with the control's
			// top or bottom edge with no gap.
			if ( hAlign == HAlign.Right )
			{
				// right
				x = controlBounds.Right + imagePadding;
			}
			else
			{
				// left
				x = controlBounds.Left - imageSize.Width - imagePadding;
			}

			Point ptNew = new Point( x, y );
			return ptNew;
		}

		#endregion // GetErrorImageBounds

		#region GetSizeMode

		public static PictureBoxSizeMode GetSizeMode( Size imageSize, Image image )
		{
			// If unspecified image size, then caller wants us to choose it.
			//
			Size ImageSize = image == null ? imageSize : image.Size;

			// If given size, then use it.
			//
			bool useCustomMode = ImageSize.Width != imageSize.Width || ImageSize.Height != imageSize.Height;
			// Stretch is used only when the requested size differs from the image's own size.
			PictureBoxSizeMode sizeMode = ( useCustomMode ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.Normal );

			return sizeMode;
		}

		#endregion // GetSizeMode

		#region GetForm

		public static Form GetForm( Control control )
		{
			if ( control == null )
				return null;

			try
			{
				// Assert permission so we can get the form. The Form property is what is 
				// checking for access to form stuff which in this case ( i think ) is assertable.
				//
				UIPermission permission = new UIPermission( UIPermissionWindow.AllWindows );
				if ( Utilities.CanAssert ) 
					permission.Assert(); 

				return control.FindForm();
			}
			catch( SecurityException )
			{
				return null;
			}
		}

		#endregion // GetForm

		#region GetControlEditor

		public static EmbeddableEditorBase GetControlEditor( Control control )
		{
			// Get the embeddable UIElement
			//
			EmbeddableUIElementBase element = GetEditorControlEmbeddableElement( control );
			if ( element == null )
				return null;

			// Return the editor
			return element.Editor;
		}
		#endregion // GetControlEditor

		#region GetOwnerValue (public)

		public static bool GetOwnerValue( Control control, out object value )
		{
			value = null;

			// Get the embeddable UIElement for the input control.
			//
			EmbeddableUIElementBase element = GetEditorControlEmbeddableElement( control );

			// No element, bail out.
			//
			if ( element != null )
			{
				// No owner, bail out.
				//
				EmbeddableEditorOwnerBase editorOwner = element.Owner;
				if ( editorOwner != null )
				{
					// Get the owner value
					//
					// If no value returned, then value=null. But we have access to owner.
					//
					value = editorOwner.GetValue( element.OwnerContext );

					return true;
				}
			}

			// No owner
			//
			return false;
		}

		#endregion //GetOwnerValue (public)

		#region GetEditorControlEmbeddableElement (private)

		private static EmbeddableUIElementBase GetEditorControlEmbeddableElement( Control control )
		{
			// Get the IProvidesEmbeddableEditor and verify that
			// it's a ControlUIElement
			//
			if ( !( control is IProvidesEmbeddableEditor ) || !( control is IUltraControlElement ) )
				return null;

			// Get the ui element
			//
			ControlUIElementBase ce = ( control as IUltraControlElement )?.MainUIElement;
			if ( ce != null )
			{
				// First try to get it directly.
				//
				var descendant = ce.GetDescendant( typeof( EmbeddableUIElementBase ) );
				EmbeddableUIElementBase eui = descendant as EmbeddableUIElementBase;

				// If nothing, we might need to verify.
				if ( eui == null )				
				{
					// The first lookup can fail because the child elements have not been created
					// yet; forcing a verify builds them before the second lookup.
					ce.DirtyChildElements(false); 			// Might not be necessary to dirty
					ce.VerifyChildElements(true);		
					eui = ce.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
				}

				return eui;
			}
			
			return null;
		}

		#endregion //GetEditorControlEmbeddableElement (private)

		#region RemoveAssociatedEditors and Helpers


		internal static void RemoveAssociatedEditors( Control control, Dictionary<EmbeddableEditorBase, Control> table)
		{
			// Control is null or not the manager, bail.
			//
			IProvidesEmbeddableEditor provides = control as IProvidesEmbeddableEditor;
			if ( control == null || provides == null )
			{
				return;
			}


			// Collect keys which value belongs to the input control.
			//
			List<EmbeddableEditorBase> keys = new List<EmbeddableEditorBase>();
			// Matching keys are collected first because a Dictionary cannot be changed while it is
			// being enumerated.
			foreach ( KeyValuePair<EmbeddableEditorBase, Control> kvp in table )
			{
                if (kvp.Value == control)
                {
                    keys.Add(kvp.Key);
                }
			}

			// If keys have belonged to the control, remove them from the hash table.
			//
			foreach ( EmbeddableEditorBase key in keys )
			{
				if ( table.ContainsKey( key ) )
				{
					table.Remove( key );
				}
			}
		}

		#endregion //RemoveAssociatedEditors and Helpers
		}
	#endregion // ValidatorUtilities Class
}
