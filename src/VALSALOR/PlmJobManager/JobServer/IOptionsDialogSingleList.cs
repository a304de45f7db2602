/*
 * Contracts for dataset object types and for a single-list options dialog: the caller sets the
 * titles, calls ShowDialog, then reads CloseAction (Cancel or Ok); the delete-options dialog adds
 * the selected delete method and its description.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    public interface IDatsetObjectTyp
    {
        string Name { get; set; }

        string NameForSelectInGui { get; set; }

        string ObjectTypeNameForSQLSelect { get; set; }
    }


    public interface IOptionsDialogSingleList : IDisposable
    {
        string Title { get; set; }

        string OptionListTitle { get; set; }

        OptionsDialogCloseAction_enum CloseAction { get; }

        void ShowDialog();
    }


    public interface IObjectsDeleteOptionsDialog : IOptionsDialogSingleList
    {
        ObjectDeleteMethod_enum ObjectDeleteMethodSelected_Value { get; set; }

        string ObjectDeleteMethodSelected_Description { get; }
    }
}
