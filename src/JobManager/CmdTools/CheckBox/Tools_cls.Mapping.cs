using System;
using System.Collections.Generic;

namespace JobManager.CmdTools.CheckBox
{


    public partial class Tools_cls
    {
        /// <summary>
        /// Level rule: -1 means no level limit, 0 means no component is compared, any other value
        /// compares only components at or above that level. Example: limit 2 compares levels 1 and
        /// 2 and rejects level 3.
        /// </summary>
        private bool AsCompDoCompareCheck(Data_cls.Component AsComp)
        {
            if (CBCompairSettings_Obj.AssemblyComponentLevel_DoCompareUntilLevel != -1)
            {
                if (CBCompairSettings_Obj.AssemblyComponentLevel_DoCompareUntilLevel == 0)
                    return false;

                if (AsComp.ComponentLevel > CBCompairSettings_Obj.AssemblyComponentLevel_DoCompareUntilLevel)
                    return false;
            }

            // When geometry "NO" is excluded, the check ignores case using the current culture, so
            // "no" and "No" are excluded as well.
            if (!CBCompairSettings_Obj.UG_GeometryNO_DoCompare)
            {
                if (string.Equals(AsComp.UG_Geometry, "NO", StringComparison.CurrentCultureIgnoreCase))
                    return false;
            }
            return true;
        }


        public void AttributeMappingSet(ref Data_cls CBData_p, Settings_cls CBSettings_p)
        {
            foreach (Mapper_cls Mapper_s in CBSettings_p.PH_Attribute_Mapper)
            {
                Mapper_s.ResetToDefaultValues();
            }

            foreach (Data_cls.Attribute Attr in CBData_p.Data.CheckBoxData.PartHeader.Attributes)
            {
                foreach (Mapper_cls Mapper_s in CBSettings_p.PH_Attribute_Mapper)
                {
                    if (!string.IsNullOrEmpty(Mapper_s.AttrName1))
                    {
                        // Title matching ignores case through ToUpper. Either configured name maps
                        // to the same alias. If several mappers match one attribute, the last one
                        // in the list wins.
                        if (Mapper_s.AttrName1.ToUpper() == Attr.Titel.ToUpper())
                        {
                            Attr.SetMapTitel(Mapper_s.MapAlias);
                        }
                    }

                    if (!string.IsNullOrEmpty(Mapper_s.AttrName2))
                    {
                        if (Mapper_s.AttrName2.ToUpper() == Attr.Titel.ToUpper())
                        {
                            Attr.SetMapTitel(Mapper_s.MapAlias);
                        }
                    }
                }
            }


            if (CBCompairSettings_Obj.PH_Attribute_Mapper_IgnoreEmptyDulicates)
            {
                List<Data_cls.Attribute> Found_partAttrs = new List<Data_cls.Attribute>();
                foreach (Data_cls.Attribute Attr in CBData_p.Data.CheckBoxData.PartHeader.Attributes)
                {
                    // Titles are compared case-sensitively here, unlike the mapping step above.
                    Found_partAttrs = CBData_p.Data.CheckBoxData.PartHeader.Attributes.FindAll(attr => attr.Titel == Attr.Titel);
                    // Only titles that occur more than once are touched. Every empty member of
                    // such a group is dropped, so a group made only of empty values disappears
                    // completely. Example: three "Mat" entries with "", "" and "X" leave only "X".
                    if (Found_partAttrs.Count > 1)
                    {
                        foreach (Data_cls.Attribute attr in Found_partAttrs)
                        {
                            if (string.IsNullOrEmpty(attr.Value))
                            {
                                attr.IsActive = false;
                            }
                        }
                    }

                }
                // Removal is deferred until after the loop, since removing from Attributes while
                // iterating it would break the enumeration. Any attribute already inactive on
                // entry is removed here too.
                CBData_p.Data.CheckBoxData.PartHeader.Attributes.RemoveAll(attr => attr.IsActive == false);
            }
        }


        public void BodyMaterialMappingSet(ref Data_cls CBData_p, Settings_cls CBSettings_p)
        {
            foreach (Data_cls.Body body in CBData_p.Data.CheckBoxData.ModelData.ModelDataBase.Bodies)
            {
                foreach (Mapper_cls Mapper_s in CBSettings_p.BodyMaterial_Mapper)
                {
                    string mappAtt1 = Mapper_s.AttrName1;
                    string mappAtt2 = Mapper_s.AttrName2;

                    // AttrName1 and AttrName2 are regular expressions and MapAlias is a
                    // replacement pattern, so substitutions like $1 apply. Mappers run in list
                    // order, and each one sees the output of the previous one.
                    if (!string.IsNullOrEmpty(mappAtt1))
                    {
                        var regex = new System.Text.RegularExpressions.Regex(mappAtt1);
                        body.Material = regex.Replace(body.Material, Mapper_s.MapAlias);
                    }

                    if (!string.IsNullOrEmpty(mappAtt2))
                    {
                        var regex = new System.Text.RegularExpressions.Regex(mappAtt2);
                        body.Material = regex.Replace(body.Material, Mapper_s.MapAlias);
                    }
                }
            }
        }

        /// <summary>
        /// Every text of every block is sent through all general text mappers. The results are
        /// collected with their block and text positions first, then written back.
        /// </summary>
        public void EntityGeneralTextMappingSet(ref Data_cls.Entity_Type25 entity_p, Settings_cls CBSettings_p)
        {
            List<EntityTextMapping_cls> MappingList_i = new List<EntityTextMapping_cls>();

            int i = 0;
            foreach (Data_cls.TextInfo_cls textInfo in entity_p.TextInfoBlocks)
            {
                var j = 0;
                foreach (string textValue in textInfo.Texts.TextValues_OrigXml)
                {
                    var __TextValue = textValue;
                    foreach (Mapper_cls Mapper_s in CBSettings_p.Entity_General_Text_Mapper)
                    {
                        string mappAtt1 = Mapper_s.AttrName1;
                        string mappAtt2 = Mapper_s.AttrName2;

                        if (!string.IsNullOrEmpty(mappAtt1))
                        {
                            var regex = new System.Text.RegularExpressions.Regex(mappAtt1);
                            __TextValue = regex.Replace(__TextValue, Mapper_s.MapAlias);
                        }

                        if (!string.IsNullOrEmpty(mappAtt2))
                        {
                            var regex = new System.Text.RegularExpressions.Regex(mappAtt2);
                            __TextValue = regex.Replace(__TextValue, Mapper_s.MapAlias);
                        }
                    }

                    var MAP = new EntityTextMapping_cls();
                    {
                        // These positions identify the text within entity_p, which lets the second
                        // pass replace it in place.
                        MAP.textInfoBlockIndex = i;
                        MAP.TextOrigXmlIndex = j;
                        MAP.TextNew = __TextValue;
                    }
                    ;
                    MappingList_i.Add(MAP);

                    j += 1;
                }
                i += 1;
            }
            // Write-back happens in a second pass because assigning into TextValues_OrigXml while
            // the foreach above enumerates it would invalidate that enumerator.
            foreach (EntityTextMapping_cls Map_i in MappingList_i)
            {
                try
                {
                    entity_p.TextInfoBlocks[Map_i.textInfoBlockIndex].Texts.TextValues_OrigXml[Map_i.TextOrigXmlIndex] = Map_i.TextNew;
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Same mapping as the Type25 overload, applied to a Type26 entity.
        /// </summary>
        public void EntityGeneralTextMappingSet(ref Data_cls.Entity_Type26 entity_p, Settings_cls CBSettings_p)
        {
            List<EntityTextMapping_cls> MappingList_i = new List<EntityTextMapping_cls>();

            int i = 0;
            foreach (Data_cls.TextInfo_cls textInfo in entity_p.TextInfoBlocks)
            {
                var j = 0;
                foreach (string textValue in textInfo.Texts.TextValues_OrigXml)
                {
                    var __TextValue = textValue;
                    foreach (Mapper_cls Mapper_s in CBSettings_p.Entity_General_Text_Mapper)
                    {
                        string mappAtt1 = Mapper_s.AttrName1;
                        string mappAtt2 = Mapper_s.AttrName2;

                        if (!string.IsNullOrEmpty(mappAtt1))
                        {
                            var regex = new System.Text.RegularExpressions.Regex(mappAtt1);
                            __TextValue = regex.Replace(__TextValue, Mapper_s.MapAlias);
                        }

                        if (!string.IsNullOrEmpty(mappAtt2))
                        {
                            var regex = new System.Text.RegularExpressions.Regex(mappAtt2);
                            __TextValue = regex.Replace(__TextValue, Mapper_s.MapAlias);
                        }
                    }

                    var MAP = new EntityTextMapping_cls();
                    {
                        MAP.textInfoBlockIndex = i;
                        MAP.TextOrigXmlIndex = j;
                        MAP.TextNew = __TextValue;
                    }
                    ;
                    MappingList_i.Add(MAP);

                    j += 1;
                }
                i += 1;
            }
            foreach (EntityTextMapping_cls Map_i in MappingList_i)
            {
                try
                {
                    entity_p.TextInfoBlocks[Map_i.textInfoBlockIndex].Texts.TextValues_OrigXml[Map_i.TextOrigXmlIndex] = Map_i.TextNew;
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// The ViewDependent value is rewritten through each view-dependent mapper in order. A
        /// replacement is made only when the pattern matches.
        /// </summary>
        public void EntityGeneralViewDependentMappingSet(ref Data_cls.Entity_Type25 entity_p, Settings_cls CBSettings_p)
        {
            foreach (Mapper_cls Mapper_s in CBSettings_p.Entity_General_ViewDependent_Mapper)
            {
                string mappAtt1 = Mapper_s.AttrName1;
                string mappAtt2 = Mapper_s.AttrName2;

                var regex = string.IsNullOrEmpty(mappAtt1) ? null : new System.Text.RegularExpressions.Regex(mappAtt1);
                if (!string.IsNullOrEmpty(mappAtt1) &&
                    regex.IsMatch(entity_p.ViewDependent))
                {
                    entity_p.ViewDependent = regex.Replace(entity_p.ViewDependent, Mapper_s.MapAlias);
                }

                var regex2 = string.IsNullOrEmpty(mappAtt2) ? null : new System.Text.RegularExpressions.Regex(mappAtt2);
                if (!string.IsNullOrEmpty(mappAtt2) &&
                    regex2.IsMatch(entity_p.ViewDependent))
                {
                    entity_p.ViewDependent = regex2.Replace(entity_p.ViewDependent, Mapper_s.MapAlias);
                }
            }
        }

        /// <summary>
        /// Same as the Type25 overload, but it replaces without a separate match test.
        /// Regex.Replace leaves the value unchanged when nothing matches.
        /// </summary>
        public void EntityGeneralViewDependentMappingSet(ref Data_cls.Entity_Type26 entity_p, Settings_cls CBSettings_p)
        {
            foreach (Mapper_cls Mapper_s in CBSettings_p.Entity_General_ViewDependent_Mapper)
            {
                string mappAtt1 = Mapper_s.AttrName1;
                string mappAtt2 = Mapper_s.AttrName2;

                if (!string.IsNullOrEmpty(mappAtt1))
                {
                    var regex = new System.Text.RegularExpressions.Regex(mappAtt1);
                    entity_p.ViewDependent = regex.Replace(entity_p.ViewDependent, Mapper_s.MapAlias);
                }

                if (!string.IsNullOrEmpty(mappAtt2))
                {
                    var regex = new System.Text.RegularExpressions.Regex(mappAtt2);
                    entity_p.ViewDependent = regex.Replace(entity_p.ViewDependent, Mapper_s.MapAlias);
                }
            }
        }
    }
}
