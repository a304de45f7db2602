/*
 * A drop-down editor that lists the names of UltraGridRowEditTemplate components in the designer's
 * container and turns the chosen name back into that component. GetListItems fills nameInstanceMap
 * and ValidateEditItem reads it, so a listing must run before a choice can be resolved to an
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Security.Permissions;
namespace Infragistics.Win.UltraWinGrid
{
	[ComVisible(false), PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust"), PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
	public class RowEditTemplateUITypeEditor : Infragistics.Shared.UITypeEditorListBase
	{
		private Dictionary<string, object> nameInstanceMap = new Dictionary<string, object>();
		protected override object[] GetListItems(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry)
		{
			IDesignerHost designerHost = provider.GetService(typeof(IDesignerHost)) as IDesignerHost;
			if (designerHost != null && designerHost.Container != null)
			{
				// The map is rebuilt only when a designer host with a container is present.
				// Otherwise the entries from the previous listing are returned again.
				this.nameInstanceMap.Clear();
				ComponentCollection components = designerHost.Container.Components;
				for (int i = 0; i < components.Count; i++)
				{
					if (components[i] is UltraGridRowEditTemplate)
					{
						string name = ((UltraGridRowEditTemplate)components[i]).Name;
						// Dictionary.Add throws if two templates share a name or if a name is
						// null.
						this.nameInstanceMap.Add(name, components[i]);
					}
				}
			}
			List<string> list = new List<string>(this.nameInstanceMap.Keys.Count);
			foreach (string current in this.nameInstanceMap.Keys)
			{
				list.Add(current);
			}
			return list.ToArray();
		}
		protected override object ValidateEditItem(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry)
		{
			string text = selectedEntry.ToString();
			if (this.nameInstanceMap.ContainsKey(text))
			{
				return this.nameInstanceMap[text];
			}
			// A name that isn't in the map is returned as the selected entry itself, not as a
			// component.
			return selectedEntry;
		}
	}
}
