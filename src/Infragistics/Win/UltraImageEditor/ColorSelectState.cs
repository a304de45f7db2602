namespace Infragistics.Win.UltraImageEditor
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// State for picking the colour of a pixel: the left button makes it the fore colour, the right button the back colour
	/// </summary>
	internal class ColorSelectState : EditStateBase
	{
		public ColorSelectState(UltraImageEditor owner)
			: base(owner)
		{
		}

		public override void MouseDown(Point virtualPosition)
		{
			MouseButtons button = this.owner.PressedMouseButton;

			if (button != MouseButtons.Left && button != MouseButtons.Right)
				return;

			base.MouseDown(virtualPosition);
			this.owner.SelectColor(virtualPosition, button == MouseButtons.Left ? ImageEditColorType.ForeColor : ImageEditColorType.BackColor);
		}

		public override ImageEditMode EditMode
		{
			get { return ImageEditMode.ColorSelect; }
		}
	}
}
