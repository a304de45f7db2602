using System;
using System.Reflection;
using Infragistics.Documents.Excel;
using Xunit;

namespace JobManager.Tests.DocumentsManagers
{
    /// <summary>
    /// Rules the .xlsx/.xls load and save managers rest on, in the model members they call (internal; reached through
    /// reflection): the file write protection a loaded file declares is kept but gives no password, and a shape's
    /// round-tripped graphic content only fills what the content made from the model leaves out.
    /// </summary>
    public class ManagerRuleTests
    {
        private static readonly Assembly Documents = typeof(Workbook).Assembly;

        private static object Get(object target, string property)
        {
            return target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target, null);
        }

        private static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value, null);
        }

        [Fact]
        public void AFileWriteProtectionVerifierFromAFileIsKeptButIsNoPassword()
        {
            Workbook workbook = new Workbook(WorkbookFormat.Excel2007);
            Type validationInfoType = Documents.GetType("Infragistics.Documents.Core.MsoCrypto.ProtectionValidationInfo", true);
            object verifier = validationInfoType.GetMethod("Create", new[] { typeof(ushort) }).Invoke(null, new object[] { (ushort)0xCC3D });

            // What the fileSharing element (or the FILESHARING record) of a loaded file gives the workbook.
            Set(workbook, "PendingFileWriteProtectionValidationInfo", verifier);
            Set(workbook, "FileWriteProtectedBy", "Operator");

            Assert.Same(verifier, Get(workbook, "PendingFileWriteProtectionValidationInfo"));
            Assert.Equal("Operator", Get(workbook, "FileWriteProtectedByResolved"));
            Assert.False((bool)Get(workbook, "HasFileWriteProtectionPassword"));
            Assert.Null(typeof(Workbook).GetMethod("GetFileWriteProtectionPasswordUnicode", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(workbook, null));
        }

        [Fact]
        public void RoundTrippedGraphicContentFillsOnlyWhatTheModelLeavesOut()
        {
            Type shapeType = Documents.GetType("Infragistics.Documents.OfficeOpenXml.Core.CT_Shape", true);
            Type nonVisualType = Documents.GetType("Infragistics.Documents.OfficeOpenXml.Core.CT_ShapeNonVisual", true);
            object fromModel = Activator.CreateInstance(shapeType, true);
            Set(fromModel, "Macro", "Model.Run");
            object roundTripped = Activator.CreateInstance(shapeType, true);
            Set(roundTripped, "Macro", "File.Run");
            Set(roundTripped, "Textlink", "$A$1");
            Set(roundTripped, "FPublished", true);
            object nonVisual = Activator.CreateInstance(nonVisualType, true);
            Set(roundTripped, "NvSpPr", nonVisual);

            MethodInfo merge = Documents.GetType("Infragistics.Documents.Excel.Utilities", true)
                .GetMethod("MergeObject", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(shapeType);
            object merged = merge.Invoke(null, new[] { fromModel, roundTripped });

            Assert.Same(fromModel, merged);
            Assert.Equal("Model.Run", Get(merged, "Macro"));
            Assert.Equal("$A$1", Get(merged, "Textlink"));
            Assert.Same(nonVisual, Get(merged, "NvSpPr"));
            Assert.False((bool)Get(merged, "FPublished"));
        }
    }
}
