using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    internal partial class ChartExDeserializer
    {
        #region Public methods

        /// <summary>
        /// Handles the lvl6pPr element. The paragraph properties are read before the enclosing list
        /// style is looked up, so the element's attributes are consumed even when no
        /// CT_TextListStyle is found and the result is dropped.
        /// </summary>
        public static void LoadLvl6pPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML lvl6pPr = CT_TextParagraphProperties_DML.Read(context);
            // The lookup finds the innermost enclosing CT_TextListStyle. When it returns null the
            // method leaves before Push, so child elements of this level are not attached to the
            // properties read here.
            var sd = Get<CT_TextListStyle_DML>(context, true);
            if ( sd == null )
            {
                return;
            }

                sd.Lvl6pPr = lvl6pPr;
            // Pushing after attaching makes these properties the enclosing element for children
            // such as lnSpc, buChar or defRPr. Those handlers find it through
            // Get<CT_TextParagraphProperties_DML>.
            Push( context, lvl6pPr );
        }

        /// <summary>
        ///     Loads an lvl7pPr element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadLvl7pPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML lvl7pPr = CT_TextParagraphProperties_DML.Read(context);
            // Same pattern as level 6: with no enclosing list style, the read properties are
            // discarded and nothing is pushed.
            var sd = Get<CT_TextListStyle_DML>(context, true);
            if ( sd == null )
            {
                return;
            }

                sd.Lvl7pPr = lvl7pPr;
            // Pushed so the paragraph-level handlers below attach their settings to level 7.
            Push( context, lvl7pPr );
        }

        /// <summary>
        ///     Loads an lvl8pPr element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadLvl8pPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML lvl8pPr = CT_TextParagraphProperties_DML.Read(context);
            var sd = Get<CT_TextListStyle_DML>(context, true);
            if ( sd == null )
            {
                return;
            }

                sd.Lvl8pPr = lvl8pPr;
            // Pushed so the paragraph-level handlers below attach their settings to level 8.
            Push( context, lvl8pPr );
        }

        /// <summary>
        ///     Loads an lvl9pPr element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadLvl9pPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            CT_TextParagraphProperties_DML lvl9pPr = CT_TextParagraphProperties_DML.Read(context);
            var sd = Get<CT_TextListStyle_DML>(context, true);
            if ( sd == null )
            {
                return;
            }

                sd.Lvl9pPr = lvl9pPr;
            // Pushed so the paragraph-level handlers below attach their settings to level 9.
            Push( context, lvl9pPr );
        }

        /// <summary>
        ///     Loads an lnSpc element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadLnSpc(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            // Line spacing belongs to the innermost enclosing paragraph properties. If there is
            // none, the element is skipped and no spacing object is created or pushed.
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            // The spacing starts empty. The spcPct or spcPts child fills it in after the push
            // below. If neither child appears, LnSpc stays an empty CT_TextSpacing rather than
            // null.
            CT_TextSpacing lnSpc = new CT_TextSpacing();
            sd.LnSpc = lnSpc;
            // Pushed so LoadSpcPct and LoadSpcPts, which look up CT_TextSpacing, write into this
            // line-spacing object and not into an outer one.
            Push(context, lnSpc);
        }

        /// <summary>
        ///     Loads an spcBef element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadSpcBef(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextSpacing spcBef = new CT_TextSpacing();
            sd.SpcBef = spcBef;
            // Pushed for the same reason as lnSpc: the percent or point child must land on the
            // space-before setting.
            Push(context, spcBef);
        }

        /// <summary>
        ///     Loads an spcAft element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadSpcAft(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextSpacing spcAft = new CT_TextSpacing();
            sd.SpcAft = spcAft;
            // Pushed so the percent or point child lands on the space-after setting.
            Push(context, spcAft);
        }

        /// <summary>
        ///     Loads an buClrTx element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuClrTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            // Group1 holds the bullet colour setting. buClrTx has no content of its own, so
            // nothing is pushed.
            CT_TextBulletColorFollowText buClrTx = new CT_TextBulletColorFollowText();
            sd.Group1.BuClrTx = buClrTx;
        }

        /// <summary>
        ///     Loads an buClr element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuClr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_Color_DML buClr = new CT_Color_DML();
            sd.Group1.BuClr = buClr;
            // Pushed so the colour child element fills in this bullet colour.
            Push(context, buClr);
        }

        /// <summary>
        ///     Loads an buSzTx element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuSzTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextBulletSizeFollowText buSzTx = new CT_TextBulletSizeFollowText();
            // Group2 holds the bullet size setting. BuSzTx, BuSzPct and BuSzPts are the
            // alternatives assigned there; these handlers set one and never clear the others.
            sd.Group2.BuSzTx = buSzTx;
        }

        /// <summary>
        ///     Loads an buSzPct element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuSzPct(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            int val;
            // The percentage is read into a local value first and then copied into a new object,
            // so the stored value is whatever Read returned for the attribute.
            CT_TextBulletSizePercent.Read(context, out val);

            CT_TextBulletSizePercent txBullSize2 = new CT_TextBulletSizePercent
            {
                Val = val
            };
            CT_TextBulletSizePercent buSzPct = txBullSize2;
            sd.Group2.BuSzPct = buSzPct;
        }

        /// <summary>
        ///     Loads an buSzPts element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuSzPts(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            int val;
            CT_TextBulletSizePoint.Read(context, out val);

            CT_TextBulletSizePoint txBullSize3 = new CT_TextBulletSizePoint
            {
                Val = val
            };
            CT_TextBulletSizePoint buSzPts = txBullSize3;
            // Bullet size in points is a leaf setting with no children, so it is not pushed.
            sd.Group2.BuSzPts = buSzPts;
        }

        /// <summary>
        ///     Loads an buFontTx element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuFontTx(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextBulletTypefaceFollowText buFontTx = new CT_TextBulletTypefaceFollowText();
            // Group3 holds the bullet typeface setting. Follow-text has no content, so nothing is
            // pushed.
            sd.Group3.BuFontTx = buFontTx;
        }

        /// <summary>
        ///     Loads an buFont element
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuFont(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            // The qualified element name tells the shared font reader which element it is
            // positioned on. It must stay the buFont name for the read to match.
            CT_TextFont fontInfo = DMLUtils.Read_CT_TextFont(context, "http://purl.oclc.org/ooxml/drawingml/main/buFont");
            sd.Group3.BuFont = fontInfo;
        }

        /// <summary>
        ///     Loads an buNone element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuNone(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextNoBullet buNone = new CT_TextNoBullet();
            // Group4 holds the bullet kind: none, auto-number, character or picture. Only the
            // picture bullet has children, so only LoadBuBlip pushes.
            sd.Group4.BuNone = buNone;
        }

        /// <summary>
        ///     Loads a buAutoNum element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuAutoNum(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            ST_TextAutonumberScheme type;
            // StartAt is nullable, so an absent start value stays null and is kept apart from an
            // explicit number.
            int? startAt;
            CT_TextAutonumberBullet.Read(context, out type, out startAt);

            CT_TextAutonumberBullet numberedListBullet = new CT_TextAutonumberBullet
            {
                Type = type,
                StartAt = startAt
            };
            CT_TextAutonumberBullet buAutoNum = numberedListBullet;
            sd.Group4.BuAutoNum = buAutoNum;
        }

        /// <summary>
        ///     Loads an buChar element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuChar(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            string @char;
            // The bullet character is stored as read. An empty or absent value is not checked
            // here.
            CT_TextCharBullet.Read(context, out @char);

            CT_TextCharBullet bulletedListBullet = new CT_TextCharBullet
            {
                Char = @char
            };
            CT_TextCharBullet buChar = bulletedListBullet;
            sd.Group4.BuChar = buChar;
        }

        /// <summary>
        ///     Loads an buBlip element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBuBlip(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            CT_TextBlipBullet buBlip = new CT_TextBlipBullet();
            sd.Group4.BuBlip = buBlip;
            // Pushed so the nested blip element finds a CT_TextBlipBullet as its enclosing
            // element; LoadBlip lists that type as supported.
            Push(context, buBlip);
        }

        /// <summary>
        ///     Loads an tabLst element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadTabLst(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            // The tab list is created with an empty list so tab child handlers can add to it
            // directly. An empty tabLst element therefore yields an empty list, not null.
            CT_TextTabStopList tabLst = new CT_TextTabStopList
            {
                Tab = new List<CT_TextTabStop>()
            };
            sd.TabLst = tabLst;
            // Pushed so individual tab entries attach to this list.
            Push(context, tabLst);
        }

        /// <summary>
        ///     Loads an defRPr element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadDefRPr(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextParagraphProperties_DML>(context, true);
            if ( sd == null )
            {
                return;
            }


            // The qualified element name is passed so the shared run-property reader reads the
            // defRPr element. The result is pushed so fill, font and effect children attach to
            // these default run properties.
            CT_TextCharacterProperties_DML defRPr = CT_TextCharacterProperties_DML.Read(context, "http://purl.oclc.org/ooxml/drawingml/main/defRPr");
            sd.DefRPr = defRPr;
            Push(context, defRPr);
        }

        /// <summary>
        ///     Loads an spcPct element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadSpcPct(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            // Percent and point spacing both attach to the innermost enclosing CT_TextSpacing
            // pushed by lnSpc, spcBef or spcAft. Outside of those they are skipped.
            var sd = Get<CT_TextSpacing>(context, true);
            if ( sd == null )
            {
                return;
            }


            int val;
            CT_TextSpacingPercent.Read(context, out val);

            CT_TextSpacingPercent spacingPercent = new CT_TextSpacingPercent
            {
                Val = val
            };
            CT_TextSpacingPercent spcPct = spacingPercent;
            // SpcPct and SpcPts are separate properties. Setting one here does not clear the
            // other.
            sd.SpcPct = spcPct;
        }

        /// <summary>
        ///     Loads an spcPts element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadSpcPts(XmlPartManagerBase partManager)
        {
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;
            var sd = Get<CT_TextSpacing>(context, true);
            if ( sd == null )
            {
                return;
            }


            int val;
            CT_TextSpacingPoint.Read(context, out val);

            CT_TextSpacingPoint txSpcPoints = new CT_TextSpacingPoint
            {
                Val = val
            };
            CT_TextSpacingPoint spcPts = txSpcPoints;
            sd.SpcPts = spcPts;
        }

        /// <summary>
        ///     Loads a blip element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadBlip(XmlPartManagerBase partManager)
        {
            // Only an enclosing picture bullet or blip fill accepts a blip. The lookup goes
            // through ISupportSetProperty, so each owner decides where ElementPropertyIds.Blip is
            // stored.
            var supportedChildElements = new[]
            {
                typeof(CT_TextBlipBullet),
                typeof(CT_BlipFillProperties_DML)
            };

            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            // The blip is read before the owner lookup, so its attributes are consumed even when
            // no supported owner exists.
            CT_Blip_DML blip = CT_Blip_DML.Read(context);


            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                isp.SetProperty(ElementPropertyIds.Blip, blip);
            }
            // The blip is pushed even when no owner accepted it, so its effect children still have
            // an enclosing CT_Blip_DML to attach to.
            Push(context, blip);
        }

        /// <summary>
        ///     Loads an alphaBiLevel element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadAlphaBiLevel(XmlPartManagerBase partManager)
        {
            // Transparency effects attach to either an enclosing blip or an effect container,
            // whichever supported type the lookup finds.
            var supportedChildElements = new[]
            {
                typeof(CT_Blip_DML),
                typeof(CT_EffectContainer)
            };
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            int thresh;
            // The threshold is read into a local value and then stored on a new effect object.
            CT_AlphaBiLevelEffect.Read(context, out thresh);

            CT_AlphaBiLevelEffect alphaBiLevelEffect = new CT_AlphaBiLevelEffect
            {
                Thresh = thresh
            };
            CT_AlphaBiLevelEffect ct = alphaBiLevelEffect;

            // When no supported owner is found, the effect is read but discarded. It is not
            // pushed, so no children are expected.
            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                isp.SetProperty(ElementPropertyIds.AlphaBiLevel, ct);
            }
        }

        /// <summary>
        ///     Loads an alphaCeiling element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadAlphaCeiling(XmlPartManagerBase partManager)
        {
            var supportedChildElements = new[]
            {
                typeof(CT_Blip_DML),
                typeof(CT_EffectContainer)
            };
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            // alphaCeiling has no attributes to read, so an empty effect object is enough to
            // record that it is present.
            CT_AlphaCeilingEffect alphaCeilingEffect = new CT_AlphaCeilingEffect();
            CT_AlphaCeilingEffect ct = alphaCeilingEffect;


            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                isp.SetProperty(ElementPropertyIds.AlphaCeiling, ct);
            }
        }

        /// <summary>
        ///     Loads an alphaFloor element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadAlphaFloor(XmlPartManagerBase partManager)
        {
            var supportedChildElements = new[]
            {
                typeof(CT_Blip_DML),
                typeof(CT_EffectContainer)
            };
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            // alphaFloor has no attributes to read, so an empty effect object records that it is
            // present.
            CT_AlphaFloorEffect alphaFloorEffect = new CT_AlphaFloorEffect();
            CT_AlphaFloorEffect ct = alphaFloorEffect;


            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                isp.SetProperty(ElementPropertyIds.AlphaFloor, ct);
            }
        }

        /// <summary>
        ///     Loads an alphaInv element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadAlphaInv(XmlPartManagerBase partManager)
        {
            var supportedChildElements = new[]
            {
                typeof(CT_Blip_DML),
                typeof(CT_EffectContainer)
            };
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            CT_AlphaInverseEffect alphaInverseEffect = new CT_AlphaInverseEffect();
            CT_AlphaInverseEffect ct = alphaInverseEffect;


            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                isp.SetProperty(ElementPropertyIds.AlphaInv, ct);
            }
            // Unlike the other alpha effects, alphaInv is pushed, so its child element attaches to
            // this effect. It is pushed even when no owner accepted it.
            Push(context, ct);
        }

        /// <summary>
        ///     Loads an alphaModFix element.
        /// </summary>
        /// <param name="partManager">Represents a context in which the deserialization process is run.</param>
        public static void LoadAlphaModFix(XmlPartManagerBase partManager)
        {
            var supportedChildElements = new[]
            {
                typeof(CT_Blip_DML),
                typeof(CT_EffectContainer)
            };
            ObjectModelChartExPartManager context = partManager as ObjectModelChartExPartManager;

            // Amt is nullable, so an absent amount stays null and is not mistaken for an explicit
            // 0.
            int? amt;
            CT_AlphaModulateFixedEffect.Read(context, out amt);

            CT_AlphaModulateFixedEffect alphaModulateFixedEffect = new CT_AlphaModulateFixedEffect
            {
                Amt = amt
            };
            CT_AlphaModulateFixedEffect ct = alphaModulateFixedEffect;

            var isp = SerializationUtils.GetISupportSetPropertyImpl(context, supportedChildElements, false);
            if (isp != null)
            {
                // No push follows, because the fixed alpha modulation effect has no child elements
                // handled here.
                isp.SetProperty(ElementPropertyIds.AlphaModFix, ct);
            }
        }
        #endregion //Public methods
    }
}
