/*
 * Draws an UltraGridRowEditTemplate as a control element: the template resolves appearance before
 * the base element does, and the template's panel role supplies the style.
 */
using System.Windows.Forms;
namespace Infragistics.Win.UltraWinGrid
{
	public class RowEditTemplateControlUIElement : ControlUIElementBase
	{
		public RowEditTemplateControlUIElement(UltraGridRowEditTemplate template) : base(template, template)
		{
		}
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			((UltraGridRowEditTemplate)this.Control).ResolveAppearance(ref appearance, ref requestedProps);
			base.InitAppearance(ref appearance, ref requestedProps);
		}
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				StyleUtils.TemplateRole templateRole = StyleUtils.TemplateRole.RowEditTemplatePanel;
				return StyleUtils.GetRole((UltraGridRowEditTemplate)this.Control, templateRole);
			}
		}
	}
}
