/*
 * Builds the in-memory chart object model from chart XML, one static handler per element. Each
 * handler casts the part manager to ObjectModelChartPartManager and looks up the nearest enclosing
 * object it can attach to, using Get<T> for a single expected type or
 * SerializationUtils.GetISupportSetPropertyImpl for a list of allowed parent types. It then does
 * one of two things: it reads a scalar value from the current element and stores it on that
 * parent, or it creates an empty container object, attaches it with SetProperty or a property
 * assignment, and pushes it on the manager. A pushed container is what later handlers for its
 * child elements look up as their parent, so the handlers depend on being called in document
 * order. When no suitable parent is found, every handler returns without attaching anything, and
 * that element's data is dropped.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartDeserializer
    {
        public static void LoadExtLst_DML(XmlPartManagerBase partManager)
        {
            // An extLst element can sit under any of these twelve DrawingML types. A parent of any
            // other type does not receive the list.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_ColorMapping),
                typeof(CT_TextBodyProperties_DML),
                typeof(CT_Scene3D),
                typeof(CT_Backdrop),
                typeof(CT_Shape3D),
                typeof(CT_TextListStyle_DML),
                typeof(CT_TextParagraphProperties_DML),
                typeof(CT_Blip_DML),
                typeof(CT_TextCharacterProperties_DML),
                typeof(CT_LineProperties_DML),
                typeof(Infragistics.Documents.OfficeOpenXml.Core.CT_Hyperlink),
                typeof(CT_ShapeProperties_DML)
            };
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // The list is created before the parent check, so it is simply discarded when no
            // allowed parent is found.
            CT_OfficeArtExtensionList extensionList = new CT_OfficeArtExtensionList();
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            // SetProperty with the ExtLst id lets each parent type decide which of its own members
            // holds the list. This is why one handler can serve all twelve types.
            parent.SetProperty(ElementPropertyIds.ExtLst, extensionList);
            // Pushing after attaching makes this list the object that LoadExt_DML later retrieves
            // with Get<CT_OfficeArtExtensionList> for each ext child.
            Push(manager, extensionList);
        }

        public static void LoadExt_DML(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            string uri = null;
            // The uri is read before the list lookup, so the read runs even when the extension is
            // then thrown away.
            CT_OfficeArtExtension.Read(manager, out uri);
            // Only Uri is set on the new extension object; this handler copies nothing else from
            // the element into it.
            CT_OfficeArtExtension extension = new CT_OfficeArtExtension();
            extension.Uri = uri;
            // This lookup fails if no extension list was pushed, for example when the extLst was
            // under an unsupported parent. The extension is then dropped silently.
            CT_OfficeArtExtensionList extensionList = Get<CT_OfficeArtExtensionList>(manager, false);
            if (extensionList == null)
            {
                return;
            }
            // Extensions are appended in document order. Two ext elements with the same uri both
            // stay in the list.
            extensionList.Group.Ext.Add(extension);
        }

        public static void LoadName(XmlPartManagerBase partManager)
        {
            // The same name element is shared by pivot sources and trendlines, so the lookup
            // accepts either type. SetProperty routes the value to the matching member.
            Type[] parentTypes = new Type[] { typeof(CT_PivotSource), typeof(CT_Trendline) };
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            // The text content of the element is stored as-is, with no trimming or validation in
            // this handler.
            string name = manager.XmlReadManager.CurrentElementValue;
            parent.SetProperty(ElementPropertyIds.Name, name);
        }

        public static void LoadFmtId(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_PivotSource pivotSource = Get<CT_PivotSource>(manager, false);
            if (pivotSource == null)
            {
                return;
            }
            // The value is parsed through CT_UnsignedInt before the lookup result is used; a
            // missing pivot source skips this read entirely.
            CT_UnsignedInt fmtId = CT_UnsignedInt.Read(manager, false);
            pivotSource.FmtId = fmtId;
        }

        public static void LoadChartObject(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Protection protection = Get<CT_Protection>(manager, false);
            if (protection == null)
            {
                return;
            }
            // The five protection handlers share one shape: each reads a chart-namespace boolean
            // into one flag of the enclosing CT_Protection. A repeated element overwrites the
            // earlier value.
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            protection.ChartObject = value;
        }

        public static void LoadData(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Protection protection = Get<CT_Protection>(manager, false);
            if (protection == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            protection.Data = value;
        }

        public static void LoadFormatting(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Protection protection = Get<CT_Protection>(manager, false);
            if (protection == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            protection.Formatting = value;
        }

        public static void LoadSelection(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Protection protection = Get<CT_Protection>(manager, false);
            if (protection == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            protection.Selection = value;
        }

        public static void LoadUserInterface(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Protection protection = Get<CT_Protection>(manager, false);
            if (protection == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            protection.UserInterface = value;
        }

        public static void LoadTitle(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // A title can belong to the chart itself or to any of the four axis kinds, so all five
            // are accepted as parents.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_Chart),
                typeof(CT_ValAx),
                typeof(CT_CatAx),
                typeof(CT_DateAx),
                typeof(CT_SerAx)
            };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            CT_Title title = new CT_Title();
            parent.SetProperty(ElementPropertyIds.Title, title);
            // The pushed title becomes the parent that LoadTx, LoadLayout and LoadOverlay find for
            // its tx, layout and overlay children.
            Push(manager, title);
        }

        public static void LoadAutoTitleDeleted(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            chart.AutoTitleDeleted = value;
        }

        public static void LoadPivotFmts(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_PivotFmts pivotFmts = new CT_PivotFmts();
            // The chart stores the list, not the wrapper. Because both hold the same List
            // instance, pivot formats added through the pushed wrapper are visible in
            // chart.PivotFmts.
            pivotFmts.PivotFmt = new List<CT_PivotFmt>();
            chart.PivotFmts = pivotFmts.PivotFmt;
            Push(manager, pivotFmts);
        }

        public static void LoadView3D(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_View3D view3D = new CT_View3D();
            // Assigning replaces any earlier view3D, so a second view3D element in the same chart
            // wins.
            chart.View3D = view3D;
            Push(manager, view3D);
        }

        public static void LoadFloor(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            // Floor, side wall and back wall all use CT_Surface. Which slot a surface fills is
            // decided by the handler alone, and each gets its own instance.
            CT_Surface surface = new CT_Surface();
            chart.Floor = surface;
            Push(manager, surface);
        }

        public static void LoadSideWall(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_Surface surface = new CT_Surface();
            chart.SideWall = surface;
            Push(manager, surface);
        }

        public static void LoadBackWall(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_Surface surface = new CT_Surface();
            chart.BackWall = surface;
            Push(manager, surface);
        }

        public static void LoadPlotArea(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_PlotArea plotArea = new CT_PlotArea();
            chart.PlotArea = plotArea;
            Push(manager, plotArea);
        }

        public static void LoadLegend(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_Legend legend = new CT_Legend();
            // Both lists are created empty up front, so a loaded legend never has null LegendEntry
            // or ExtLst, even with no such children.
            legend.LegendEntry = new List<CT_LegendEntry>();
            legend.ExtLst = new List<CT_Extension>();
            chart.Legend = legend;
            Push(manager, legend);
        }

        public static void LoadPlotVisOnly(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            chart.PlotVisOnly = value;
        }

        public static void LoadDispBlanksAs(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            ST_DispBlanksAs blanksAs;
            // The enum is read out first, then wrapped in a fresh CT_DispBlanksAs. The reader does
            // not return the wrapper object itself.
            CT_DispBlanksAs.Read(manager, out blanksAs);
            CT_DispBlanksAs dispBlanksAs = new CT_DispBlanksAs();
            dispBlanksAs.Val = blanksAs;
            chart.DispBlanksAs = dispBlanksAs;
        }

        public static void LoadShowDLblsOverMax(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            CT_Chart chart = Get<CT_Chart>(manager, false);
            if (chart == null)
            {
                return;
            }
            // Read like the other chart booleans; the result replaces any earlier ShowDLblsOverMax
            // on the chart.
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            chart.ShowDLblsOverMax = value;
        }

        /// <summary>
        /// A tx element means different things by context: under a title or label it is a CT_Tx,
        /// under a series it is a CT_SerTx.
        /// </summary>
        public static void LoadTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // The title and label check runs first; the series check runs only when it finds no
            // parent. For example, a tx inside a bar series finds no title or label parent, so
            // TryLoad_CT_SerTx attaches a CT_SerTx to the CT_BarSer.
            if (TryLoad_CT_Tx(manager))
            {
                return;
            }
            // The result is ignored. If neither kind of parent is found, the tx element is
            // dropped.
            TryLoad_CT_SerTx(manager);
        }

        private static bool TryLoad_CT_Tx(XmlPartManagerBase pm)
        {
            // These are the label-like owners of a rich or referenced text body. Series types are
            // excluded so the fallback can handle them.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_Title),
                typeof(CT_DLbl),
                typeof(CT_TrendlineLbl),
                typeof(CT_DispUnitsLbl)
            };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes, false);
            if (parent == null)
            {
                return false;
            }
            CT_Tx tx = new CT_Tx();
            // Both helpers use the Tx property id, so the parent type alone decides whether a
            // CT_Tx or a CT_SerTx is stored.
            parent.SetProperty(ElementPropertyIds.Tx, tx);
            Push(pm, tx);
            // Returning true only after the push tells LoadTx that the element has been claimed.
            return true;
        }

        private static bool TryLoad_CT_SerTx(XmlPartManagerBase pm)
        {
            // The eight series types that take a series name. Title and label types are excluded,
            // so this helper cannot take a tx meant for a CT_Tx.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_AreaSer),
                typeof(CT_BarSer),
                typeof(CT_PieSer),
                typeof(CT_LineSer),
                typeof(CT_BubbleSer),
                typeof(CT_SurfaceSer),
                typeof(CT_ScatterSer),
                typeof(CT_RadarSer)
            };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(pm, parentTypes, false);
            if (parent == null)
            {
                return false;
            }
            // The pushed CT_SerTx is one of the parents LoadStrRef accepts for a strRef child.
            CT_SerTx serTx = new CT_SerTx();
            parent.SetProperty(ElementPropertyIds.Tx, serTx);
            Push(pm, serTx);
            return true;
        }

        public static void LoadLayout(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Layout is shared by titles, labels, the plot area and the legend. Any of the six
            // types can receive it through SetProperty.
            Type[] parentTypes = new Type[]
            {
                typeof(CT_Title),
                typeof(CT_DLbl),
                typeof(CT_PlotArea),
                typeof(CT_TrendlineLbl),
                typeof(CT_DispUnitsLbl),
                typeof(CT_Legend)
            };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            CT_Layout layout = new CT_Layout();
            parent.SetProperty(ElementPropertyIds.Layout, layout);
            // The layout is pushed so that its own child elements, handled elsewhere, can find it.
            Push(manager, layout);
        }

        public static void LoadOverlay(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // Only titles and legends take an overlay flag. The boolean is routed through
            // SetProperty instead of a typed property because either type may be the parent.
            Type[] parentTypes = new Type[] { typeof(CT_Title), typeof(CT_Legend) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            // The value is read only after a parent is confirmed, so an overlay under any other
            // element is not parsed at all.
            CT_Boolean value = CT_Boolean.Read(manager, ElementNamespaceContext.Chart);
            parent.SetProperty(ElementPropertyIds.Overlay, value);
        }

        public static void LoadStrRef(XmlPartManagerBase partManager)
        {
            ObjectModelChartPartManager manager = partManager as ObjectModelChartPartManager;
            // A strRef can name the text of a title or label, a series name, or an axis data
            // source. These are the CT_Tx, CT_SerTx and CT_AxDataSource objects pushed by their
            // own handlers.
            Type[] parentTypes = new Type[] { typeof(CT_Tx), typeof(CT_SerTx), typeof(CT_AxDataSource) };
            ISupportSetProperty parent = SerializationUtils.GetISupportSetPropertyImpl(manager, parentTypes, false);
            if (parent == null)
            {
                return;
            }
            CT_StrRef strRef = new CT_StrRef();
            parent.SetProperty(ElementPropertyIds.StrRef, strRef);
            // The reference is pushed so that its formula and cache children can be attached to
            // it.
            Push(manager, strRef);
        }
    }
}
