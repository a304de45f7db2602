namespace Infragistics.Win.UltraImageEditor
{
	/// <summary>
	/// One step of the image editor's undo and redo: the image before the step, the mode the editor was in, and what the
	/// state of that mode adds (<see cref="AdditionInfo"/>, such as the selection or the text) to take it back as well.
	/// </summary>
	internal class EditInfo
	{
		private readonly int[,] image;
		private readonly ImageEditMode editMode;
		private object additionInfo;
		private bool changeState;

		public EditInfo(int[,] image, ImageEditMode editMode)
		{
			this.image = image;
			this.editMode = editMode;
		}

		/// <summary>The image, indexed [x, y], that the step takes the editor back to.</summary>
		public int[,] Image
		{
			get { return this.image; }
		}

		/// <summary>The mode of the state that made the step.</summary>
		public ImageEditMode EditMode
		{
			get { return this.editMode; }
		}

		/// <summary>What the state that made the step keeps of its own; null when it keeps nothing.</summary>
		public object AdditionInfo
		{
			get { return this.additionInfo; }
			set { this.additionInfo = value; }
		}

		/// <summary>Whether the editor goes back to <see cref="EditMode"/> when it applies the step.</summary>
		public bool ChangeState
		{
			get { return this.changeState; }
			set { this.changeState = value; }
		}
	}
}
