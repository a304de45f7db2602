/*
 * Turns DrawingML blip and effect elements found in chart XML into object-model instances and
 * attaches each one to the object that encloses it. Every loader casts the part manager to
 * ObjectModelChartPartManager and then finds its parent in one of two ways. Some hand an array of
 * candidate parent types to SerializationUtils.GetISupportSetPropertyImpl; others ask Get for the
 * current CT_EffectContainer. Where the loader does the reading itself, it fills the attributes
 * into a new object and stores it on the parent under an ElementPropertyIds key. Loaders whose
 * element can hold children also Push the new object, so the loaders called later for those
 * children can find it; the order in which elements are read therefore decides which parent each
 * object lands on.
 */
using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
    /// <summary>
    /// Helper class for deserializing charts.
    /// </summary>
    internal partial class ChartDeserializer
    {
        #region bliptype
        /// <summary>
        /// Reads a blip element whose parent is a text blip bullet or a blip fill, attaches it
        /// under the Blip key and pushes it. If neither kind of parent is available, the method
        /// returns before calling CT_Blip_DML.Read, so no blip object is created and nothing is
        /// pushed.
        /// </summary>
        public static void LoadBlip(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            // The as cast yields null rather than throwing when the argument is some other part
            // manager type. That null is handed on unchanged to the helper and to Read.
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // Candidate parent types for a blip. The helper returns the ISupportSetProperty that
            // receives the result, chosen from objects of these types. Adding another type here is
            // how a new kind of parent would be accepted.
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_TextBlipBullet),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlipFillProperties_DML),

            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;

            // The blip object is built only after a parent has been found, so a blip element with
            // no matching parent never produces an object.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML blip = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML.Read(objPartMgr);

            // The blip is set on its parent first and pushed second. Because of the push, the
            // alpha, color and other effect loaders below, which all list CT_Blip_DML among their
            // parent types, can attach effects nested inside this blip.
            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blip, blip);
            Push(objPartMgr, blip);
        }

        /// <summary>
        /// Supplies only the parent types and passes the rest of the work to
        /// SerializationUtils.LoadAlphaBiLevel. The other loaders down to LoadHsl follow the same
        /// pattern, each calling the SerializationUtils method of the same name.
        /// </summary>
        public static void LoadAlphaBiLevel(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            // The parent can be either a blip pushed by LoadBlip or an effect container pushed by
            // LoadCont. Both types must stay listed, or the effect would be dropped in the context
            // whose type is missing.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaBiLevel(objPartMgr, types);
        }

        /// <summary>
        /// Same delegation pattern, with a blip or an effect container as the possible parent. The
        /// work is done in SerializationUtils.LoadAlphaCeiling.
        /// </summary>
        public static void LoadAlphaCeiling(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            // Only the part manager and the parent types cross into the helper; this class keeps
            // no state of its own for the effect.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaCeiling(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadAlphaFloor and accepts the same two parent types as
        /// the other alpha loaders.
        /// </summary>
        public static void LoadAlphaFloor(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaFloor(objPartMgr, types);
        }
        /// <summary>
        /// Delegates to SerializationUtils.LoadAlphaInv. The parent can be a blip or an effect
        /// container.
        /// </summary>
        public static void LoadAlphaInv(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaInv(objPartMgr, types);
        }
        /// <summary>
        /// Delegates to SerializationUtils.LoadAlphaModFix with the blip and effect-container
        /// parent types. Unlike LoadCont, nothing is pushed from this class.
        /// </summary>
        public static void LoadAlphaModFix(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaModFix(objPartMgr, types);
        }
        /// <summary>
        /// Delegates to SerializationUtils.LoadAlphaRepl, with the same two parent types as the
        /// other alpha loaders.
        /// </summary>
        public static void LoadAlphaRepl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadAlphaRepl(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadBiLevel. The array lists only a blip and an effect
        /// container, so a bi-level element found directly in an effect list is not matched by
        /// these types.
        /// </summary>
        public static void LoadBiLevel(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };

            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadBiLevel(objPartMgr, types);
        }


        /// <summary>
        /// Blur also lists CT_EffectList, so besides a blip or a container it can sit directly in
        /// an effect list. It shares this list of three parent types with LoadFillOverlay.
        /// </summary>
        public static void LoadBlur(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            // The three-entry types array is passed to SerializationUtils.LoadBlur, which chooses
            // among the parents.
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadBlur(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadClrChange, with a blip or an effect container as the
        /// parent.
        /// </summary>
        public static void LoadClrChange(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadClrChange(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadClrRepl, with the same two parent types.
        /// </summary>
        public static void LoadClrRepl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadClrRepl(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadDuotone, with a blip or an effect container as the
        /// parent.
        /// </summary>
        public static void LoadDuotone(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadDuotone(objPartMgr, types);
        }

        /// <summary>
        /// Like LoadBlur, this accepts an effect list as well as a blip or a container, and hands
        /// all three types to SerializationUtils.LoadFillOverlay.
        /// </summary>
        public static void LoadFillOverlay(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadFillOverlay(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadGrayscl, with the blip and effect-container parent
        /// types.
        /// </summary>
        public static void LoadGrayscl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadGrayscl(objPartMgr, types);
        }

        /// <summary>
        /// Delegates to SerializationUtils.LoadHsl. It is the last of the loaders that only supply
        /// types; the ones after it read and build their objects here.
        /// </summary>
        public static void LoadHsl(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_Blip_DML),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
            
            };


            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.LoadHsl(objPartMgr, types);
        }

        /// <summary>
        /// Reads an effect container that may sit inside an alpha-modulate effect, inside another
        /// container or inside a blend effect, so containers can nest. With no such parent, the
        /// method returns before reading anything.
        /// </summary>
        public static void LoadCont(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            // CT_BlendEffect is listed because LoadBlend pushes blend objects, which lets a
            // container nested in a blend attach to that blend. CT_EffectContainer is listed so
            // that a container can go inside another container.
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaModulateEffect),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlendEffect),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
                  Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;

            // Read gets the original partManager rather than objPartMgr. Both are the same object
            // whenever the cast succeeded.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer cont = Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer.Read(partManager);
            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Cont, cont);
            // Pushing the container lets LoadEffect, LoadAlphaOutset, LoadBlend, LoadFill and
            // LoadRelOff find it through Get. It also lets a nested container find it through the
            // types list above.
            Push(objPartMgr, cont);
        }

        /// <summary>
        /// Finds its parent through Get&lt;CT_EffectContainer&gt; instead of a types list, so only
        /// a container pushed by LoadCont can receive the reference. With no container, the element
        /// is skipped without being read.
        /// </summary>
        public static void LoadEffect(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                    Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer impl = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer>(objPartMgr, false);

            if (null == impl)
                return;

            string tmpef;
            // Read hands back only the ref value through an out parameter. The CT_EffectReference
            // object is then built here, with that string as Ref.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectReference.Read(objPartMgr, out tmpef);
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectReference ef = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectReference()
            { Ref = tmpef, };

            // The reference is attached under the Effect key but not pushed, so no element read
            // afterwards can use it as a parent.
            impl.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect, ef);
        }

        /// <summary>
        /// Like LoadEffect, this attaches only to the current effect container found by Get and
        /// returns early when there is none.
        /// </summary>
        public static void LoadAlphaOutset(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                      Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer impl = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer>(objPartMgr, false);

            if (null == impl)
                return;

            // The radius is a nullable long, so whatever Read reports, including null, is copied
            // into Rad unchanged.
            long? tmpRad;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaOutsetEffect.Read(objPartMgr, out tmpRad);
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaOutsetEffect ef = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_AlphaOutsetEffect()
            { Rad = tmpRad, };

            // Stored under ElementPropertyIds.Effect, the same key LoadEffect uses for an effect
            // reference, not under a key of its own.
            impl.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Effect, ef);
        }
        /// <summary>
        /// A blend lives in an effect container and can itself hold a container: it is attached
        /// under Blend and then pushed. LoadCont lists CT_BlendEffect among its parent types so
        /// that the nested container finds it.
        /// </summary>
        public static void LoadBlend(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                      Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer impl = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer>(objPartMgr, false);

            if (null == impl)
                return;

            // The blend mode is a non-nullable ST_BlendMode, so as an out argument it always
            // leaves Read with a value.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_BlendMode tmpBlend;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlendEffect.Read(objPartMgr, out tmpBlend);
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlendEffect ef = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_BlendEffect()
            { Blend = tmpBlend, };

            impl.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Blend, ef);
            Push(objPartMgr, ef);
        }
        /// <summary>
        /// Creates a CT_FillEffect without reading any attributes of the element. It is set on the
        /// current container under Fill and pushed, so that loaders for elements nested in the fill
        /// can find it.
        /// </summary>
        public static void LoadFill(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                    Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer impl = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer>(objPartMgr, false);

            if (null == impl)
                return;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillEffect fillEffect = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_FillEffect();

            impl.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Fill, fillEffect);
            Push(objPartMgr, fillEffect);
        }
        /// <summary>
        /// Glow and the shadow, reflection and soft-edge loaders after it accept only an effect
        /// container or an effect list as the parent, never a blip.
        /// </summary>
        public static void LoadGlow(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
               Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;

            // Only the radius is read, as a nullable long. The glow is pushed after being attached
            // so that elements nested in it can reach it.
            long? rad;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect.Read(objPartMgr, out rad);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect glow = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_GlowEffect()
            {
                Rad = rad,
            };

            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Glow, glow);
            Push(objPartMgr, glow);
        }
        /// <summary>
        /// Reads an inner shadow into an effect container or effect list, attaches it under
        /// InnerShdw and pushes it.
        /// </summary>
        public static void LoadInnerShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
               Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;


            // Blur radius and distance are nullable longs and direction is a nullable int. Each is
            // copied as-is, so a null from Read stays null on the object.
            long? blurRad;
            long? dist;
            int? dir;
            // Read takes the uncast partManager here, whereas LoadGlow passes objPartMgr. Both
            // point to the same object after a successful cast.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect.Read(partManager, out blurRad, out dist, out dir);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect innerShdw = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_InnerShadowEffect()
            {
                BlurRad = blurRad,
                Dist = dist,
                Dir = dir,
            };

            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.InnerShdw, innerShdw);
            Push(objPartMgr, innerShdw);

        }
        /// <summary>
        /// Reads an outer shadow with the widest attribute set among the shadows, attaches it under
        /// OuterShdw and pushes it.
        /// </summary>
        public static void LoadOuterShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
               Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;


            long? blurRad;
            long? dist;
            int? dir;
            int? sx;
            int? sy;
            int? kx;
            int? ky;
            Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment? algn;
            bool? rotWithShape;
            // The out arguments follow Read's parameter order: blurRad, dist, dir, sx, sy, kx, ky,
            // algn, rotWithShape. The initializer below lists them alphabetically instead. Several
            // of these are int? of the same type, so a reordered call would still compile but put
            // values in the wrong fields.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect.Read(partManager, out blurRad, out dist, out dir, out sx, out sy, out kx, out ky, out algn, out rotWithShape);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect outerShdw = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_OuterShadowEffect()
            {
                Algn = algn,
                BlurRad = blurRad,
                Dir = dir,
                Dist = dist,
                Kx = kx,
                Ky = ky,
                RotWithShape = rotWithShape,
                Sx = sx,
                Sy = sy,

            };

            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.OuterShdw, outerShdw);
            // Pushed like the other shadows, so that elements nested in the outer shadow attach to
            // it.
            Push(objPartMgr, outerShdw);

        }
        /// <summary>
        /// Reads a preset shadow, whose Prst value is a non-nullable ST_PresetShadowVal, together
        /// with an optional distance and direction. The result is attached under PrstShdw and
        /// pushed.
        /// </summary>
        public static void LoadPrstShdw(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
               Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;


            Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetShadowVal prst = Infragistics.Documents.Excel.Serialization.XLSX.DML.ST_PresetShadowVal.shdw1;
            long? dist;
            int? dir;

            // Prst, dist and dir come back in that order. dist is a long? and dir an int?, the
            // same types as in the other shadows.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect.Read(partManager, out prst, out dist, out dir);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect prstShdw = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_PresetShadowEffect()
            {
                Prst = prst,
                Dist = dist,
                Dir = dir,
            };

            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.PrstShdw, prstShdw);
            Push(objPartMgr, prstShdw);

        }
        /// <summary>
        /// Reads a reflection into an effect container or effect list. It carries the most
        /// attributes in this class.
        /// </summary>
        public static void LoadReflection(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
            Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);


            if (null == setProperty)
                return;

            long? blurRad;
            long? dist;
            int? dir;
            int? endA;
            int? endPos;
            int? fadeDir;
            int? kx;
            int? ky;
            int? stA;
            int? stPos;
            int? sx;
            int? sy;
            Infragistics.Documents.OfficeOpenXml.Core.ST_RectAlignment? algn;
            bool? rotWithShape;

            // The out arguments are in Read's order, which differs from the local declarations:
            // stA, stPos, endA and endPos come right after blurRad, followed by dist, dir and
            // fadeDir, then sx, sy, kx, ky, algn and rotWithShape. Many of these are int?, so
            // swapping two of them would compile silently.
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ReflectionEffect.Read(partManager, out  blurRad, out  stA, out  stPos, out  endA, out  endPos, out  dist, out  dir, out  fadeDir, out  sx, out  sy, out  kx, out  ky, out  algn, out  rotWithShape);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ReflectionEffect reflection = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_ReflectionEffect()
            {
                Algn = algn,
                BlurRad = blurRad,
                Dir = dir,
                Dist = dist,
                EndA = endA,
                EndPos = endPos,
                FadeDir = fadeDir,
                Kx = kx,
                Ky = ky,
                RotWithShape = rotWithShape,
                StA = stA,
                StPos = stPos,
                Sx = sx,
                Sy = sy,
            };

            // The reflection is attached under Reflection but, unlike the shadows and the glow, it
            // is not pushed.
            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Reflection, reflection);

        }
        /// <summary>
        /// Attaches a relative offset only to the current effect container from Get, and skips the
        /// element when there is none.
        /// </summary>
        public static void LoadRelOff(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {
            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                     Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer impl = Get<Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer>(objPartMgr, false);

            if (null == impl)
                return;

            // tx and ty are nullable ints filled by a single Read call and copied into Tx and Ty
            // unchanged.
            int? tx, ty;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RelativeOffsetEffect.Read(objPartMgr, out tx, out ty);
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RelativeOffsetEffect ef = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_RelativeOffsetEffect()
            {
                Tx = tx,
                Ty = ty,
            };

            // Stored under RelOff and not pushed, so this offset never acts as a parent for later
            // elements.
            impl.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.RelOff, ef);
        }
        /// <summary>
        /// Reads a soft edge into an effect container or effect list and attaches it under
        /// SoftEdge.
        /// </summary>
        public static void LoadSoftEdge(Infragistics.Documents.OfficeOpenXml.Core.PartManagers.XmlPartManagerBase partManager)
        {

            Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager objPartMgr = partManager as
                 Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers.ObjectModelChartPartManager;

            //pass in the types which we have to push. We will get back the correct types which we have to add to ISupportSetProperty
            Type[] types = new Type[]{ 
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectContainer),
                typeof(Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_EffectList),
            
            };

            Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty setProperty =
                      Infragistics.Documents.Excel.Serialization.XLSX.SerializationUtils.GetISupportSetPropertyImpl(objPartMgr, types, false);

            if (null == setProperty)
                return;

            // Unlike the nullable radius of glow and alpha outset, this radius is a plain long, so
            // the object always receives a number from Read.
            long rad;
            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SoftEdgesEffect.Read(objPartMgr, out rad);

            Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SoftEdgesEffect softEdge = new Infragistics.Documents.Excel.Serialization.XLSX.DML.CT_SoftEdgesEffect()
            {
                Rad = rad,
            };

            // Attached without a Push, so no later loader can get the soft edge as a parent.
            setProperty.SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.SoftEdge, softEdge);
        }

        #endregion //bliptype
    }
}
