/*
 * Builds the formatted text editor's default key bindings and the editor states that its clipboard
 * and undo actions depend on. LoadDefaultMappings fills the collection from one fixed table of
 * key, action, state and modifier entries, and CreateActionStateMappingsCollection supplies a
 * separate list pairing Copy, Cut, Undo and Redo with a state each. Both are overrides of
 * KeyActionMappingsBase, so the base class decides when to call them. The constructor only passes
 * 40 on to that base.
 */
namespace Infragistics.Win.FormattedLinkLabel
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// The keys of the formatted text editor and the actions they invoke
    /// (see <see cref="KeyActionMapping"/>).
    /// </summary>
    public class KeyActionMappings : KeyActionMappingsBase
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public KeyActionMappings()
            : base(40)
        {
        }

        /// <summary>
        /// Adds the editor's caret movement, editing and clipboard keys.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Zero cast to the state enum, so rows can name "no state" without a named member; it
            // fills each state argument that a row leaves unused.
            const FormattedLinkEditorState none = 0;
            // Several keys appear twice, and only the last two modifier arguments tell those rows
            // apart. For example, Left with AltCtrl in the fifth slot and None in the sixth is
            // Left, while Left with Alt and Ctrl is WordLeft; Home/End and
            // DocumentBegin/DocumentEnd follow the same pattern. Delete alone uses All in the
            // fifth slot, and Return takes Shift in the sixth. Copy, Cut, Undo and Redo put
            // Selected, CanUndo or CanRedo in the fourth slot, matching the states listed in
            // CreateActionStateMappingsCollection. Changing a modifier pair can make two rows for
            // one key share the same arguments.
            KeyActionMapping[] mappings = new KeyActionMapping[] {
                new KeyActionMapping(Keys.Left,   FormattedLinkEditorAction.Left,          none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Right,  FormattedLinkEditorAction.Right,         none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Left,   FormattedLinkEditorAction.WordLeft,      none, none, SpecialKeys.Alt,     SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.Right,  FormattedLinkEditorAction.WordRight,     none, none, SpecialKeys.Alt,     SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.Up,     FormattedLinkEditorAction.Up,            none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Down,   FormattedLinkEditorAction.Down,          none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Home,   FormattedLinkEditorAction.LineBegin,     none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.End,    FormattedLinkEditorAction.LineEnd,       none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Home,   FormattedLinkEditorAction.DocumentBegin, none, none, SpecialKeys.Alt,     SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.End,    FormattedLinkEditorAction.DocumentEnd,   none, none, SpecialKeys.Alt,     SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.PageUp, FormattedLinkEditorAction.PageUp,        none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.PageDown, FormattedLinkEditorAction.PageDown,    none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Delete, FormattedLinkEditorAction.Delete,        none, none, SpecialKeys.All,     SpecialKeys.None),
                new KeyActionMapping(Keys.Back,   FormattedLinkEditorAction.Backspace,     none, none, SpecialKeys.AltCtrl, SpecialKeys.None),
                new KeyActionMapping(Keys.Return, FormattedLinkEditorAction.InsertLineBreak, none, none, SpecialKeys.AltCtrl, SpecialKeys.Shift),
                new KeyActionMapping(Keys.C,      FormattedLinkEditorAction.Copy,          none, FormattedLinkEditorState.Selected, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.X,      FormattedLinkEditorAction.Cut,           none, FormattedLinkEditorState.Selected, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.V,      FormattedLinkEditorAction.Paste,         none, none, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.Z,      FormattedLinkEditorAction.Undo,          none, FormattedLinkEditorState.CanUndo, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.Y,      FormattedLinkEditorAction.Redo,          none, FormattedLinkEditorState.CanRedo, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.A,      FormattedLinkEditorAction.SelectAll,     none, none, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.B,      FormattedLinkEditorAction.ToggleBold,    none, none, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.I,      FormattedLinkEditorAction.ToggleItalics, none, none, SpecialKeys.AltShift, SpecialKeys.Ctrl),
                new KeyActionMapping(Keys.U,      FormattedLinkEditorAction.ToggleUnderline, none, none, SpecialKeys.AltShift, SpecialKeys.Ctrl),
            };

            // Adds each row through the base's Add in table order, including both rows of each
            // doubled key. Calling this again adds the whole table once more, since nothing here
            // clears the collection first.
            for (int index = 0; index < mappings.Length; index++)
                this.Add(mappings[index]);
        }

        /// <summary>
        /// Clipboard and undo actions need a selection or something to undo or redo.
        /// </summary>
        protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
        {
            // Pairs four actions with a state, cast to long for the constructor: Copy and Cut with
            // Selected, Undo with CanUndo and Redo with CanRedo. The second argument is 0 in every
            // entry. Any other action gets no entry in this list. The states here match the fourth
            // arguments of the same actions in the key table, so a change to one list should be
            // made in the other as well.
            return new KeyActionMappingsBase.ActionStateMappingsCollection(
                new KeyActionMappingsBase.ActionStateMapping[] {
                    new KeyActionMappingsBase.ActionStateMapping(FormattedLinkEditorAction.Copy, 0, (long)FormattedLinkEditorState.Selected),
                    new KeyActionMappingsBase.ActionStateMapping(FormattedLinkEditorAction.Cut, 0, (long)FormattedLinkEditorState.Selected),
                    new KeyActionMappingsBase.ActionStateMapping(FormattedLinkEditorAction.Undo, 0, (long)FormattedLinkEditorState.CanUndo),
                    new KeyActionMappingsBase.ActionStateMapping(FormattedLinkEditorAction.Redo, 0, (long)FormattedLinkEditorState.CanRedo),
                });
        }
    }
}
