/*
 * Attribute subclasses that take their designer text from the assembly's string resources through
 * ResourceStrings, using the constructor argument as the resource key. Category, description and
 * tab caption use GetUncustomizedString, which skips the customizer. The display name uses
 * GetString, which lets a customized string win. Description and display name are looked up once,
 * on first read, and cached; the tab caption is looked up again on every read.
 */
using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Shared
{
	/// <summary>
	/// Substitute for the Category attribute that is localizable
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class CategoryKeyAttribute : CategoryAttribute
	{
		
		
		public CategoryKeyAttribute( string category ) : base( category )
		{
		}

		protected override string GetLocalizedString(string value)
		{
			// A key with no resource comes back as String.Empty rather than null, so the base
			// CategoryAttribute takes the empty text in place of the key.
			return ResourceStrings.GetUncustomizedString( null, value );
		}
	}

	/// <summary>
	/// Substitute for the Description attribute that is localizable
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		/// <summary>
		/// Guards the one-time lookup: after the first read, DescriptionValue holds the resource
		/// text instead of the key, so looking it up again would use that text as a key.
		/// </summary>
		private bool loaded = false;
		
		public LocalizedDescriptionAttribute( string description ) : base( description )
		{
		}

		public override string Description
		{
			get
			{
				if (!loaded)
				{
					loaded = true;
					// Replaces the stored key with the resource text, which base.Description then
					// returns; a missing key leaves an empty description.
					DescriptionValue = ResourceStrings.GetUncustomizedString( null, base.Description );
				}

				return base.Description;
			}
		}
	}

	/// <summary>
	/// Substitute for the DisplayName attribute that is localizable
	/// </summary>
	[AttributeUsage( AttributeTargets.Property | AttributeTargets.Field, AllowMultiple=false, Inherited=true )]
	internal sealed class LocalizedDisplayNameAttribute2 : DisplayNameAttribute
	{
		private bool loaded = false;
		private string resourceName;
		/// <summary>
		/// Cached lookup result; the base DisplayNameAttribute is built with its parameterless
		/// constructor, so its own value is never used here.
		/// </summary>
		private string displayName;

		public LocalizedDisplayNameAttribute2( string resourceName )
		{
			this.resourceName = resourceName;
		}

		public override string DisplayName
		{
			get
			{
				if(!loaded)
				{
					loaded = true;
					// Goes through GetString, so a customized string can replace the resource
					// text.
					displayName = ResourceStrings.GetString( resourceName );
				}

				return displayName;
			}
		}
	}

	/// <summary>
	/// Substitute for the PropertyPageAttribute that is localizable
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=true)]
	internal sealed class LocalizedPropertyPageAttribute : UltraPropertyPageAttribute
	{
		

		public LocalizedPropertyPageAttribute( string tabCaption, Type ultraPropControlType )
			: base(tabCaption, ultraPropControlType)
		{
		}

		public LocalizedPropertyPageAttribute(string tabCaption, string ultraPropControlType )
			: base(tabCaption, ultraPropControlType)
		{
		}

		public override string TabCaption	
		{ 
			get
			{
				// Not cached: each read repeats the lookup, using base.TabCaption as the key.
				return ResourceStrings.GetUncustomizedString( null, base.TabCaption );
			}
		}
	}
}
