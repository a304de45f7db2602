/*
 * Describes one attribute mapping for display and editing in a property grid: two source names,
 * Map-1 and Map-2, that share one alias, plus a mapper name. The class-level TypeConverter lets
 * the grid sort properties by their PropertyOrder attributes, and the shared category constant
 * groups all four under one heading. The properties are plain stored strings with no checks, and
 * the constructor starts all four as empty strings.
 */
using System;

using JobManager.CmdTools.DomainModel;

using System.ComponentModel;

using tools = VALSALOR.Tools;



namespace JobManager.CmdTools.CheckBox
{
    [Serializable]
    [TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
    public class Mapper_cls
    {
        /// <summary>
        /// Category heading shared by every property below; changing it moves all of them together
        /// to a differently named group in the grid.
        /// </summary>
        private const string Cat01_MapperPropetys = "Mapper Propertys";
       
 
        public Mapper_cls()
        {
            Name = "";
            AttrName1 = "";
            AttrName2 = "";
            MapAlias = "";
		}
        
        public void ResetToDefaultValues()
        {
        }
        
        private string _Name;

        [Description("Defines Mapper" + "\r\n#Doc: Key name is not used in mapper action" + "\r\n#Exa: Mapping for Attribute Name" + "\r\nMap-1     = 'Material'" + "\r\nMap-2     = 'NX_Material'" + "\r\nMap-Alias = 'NX_Material'" + "\r\nResult is that Attributes 'Material' and 'NX_Material' will be mapped" + " under alias 'NX_Material'")]
        [Category(Cat01_MapperPropetys)]
        [tools.OrderedPropertyGrid.PropertyOrder(1)]
        [DisplayName("Mapper-Name")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _AttrName1;
        
        [Description("Defines Mapper-1" + "\r\n#Doc: If 'Name/Value'='Map-1' then 'Name/Value'" + " will be replaced with 'Map Alias'")]
        [Category(Cat01_MapperPropetys)]
        [tools.OrderedPropertyGrid.PropertyOrder(2)]
        [DisplayName("Map-1")]
        public string AttrName1
        {
            get { return _AttrName1; }
            set { _AttrName1 = value; }
        }

        private string _AttrName2;

        [Description("Defines Mapper-2" + "\r\n#Doc: If 'Name/Value'='Map-2' then 'Name/Value' will" + " be replaced with 'Map Alias'")]
        [Category(Cat01_MapperPropetys)]
        [tools.OrderedPropertyGrid.PropertyOrder(2)]
        [DisplayName("Map-2")]
        public string AttrName2
        {
            get { return _AttrName2; }
            set { _AttrName2 = value; }
        }
        
        private string _MapAlias;

        [Description("Defines Mapper Alias" + "\r\n#Doc: If 'Name/Value'='Map-1 or Map-2' then 'Name/Value' will be replaced with Map Alias")]
        [Category(Cat01_MapperPropetys)]
        [tools.OrderedPropertyGrid.PropertyOrder(4)]
        [DisplayName("Map-Alias")]
        public string MapAlias
        {
            get { return _MapAlias; }
            set { _MapAlias = value; }
        }
        
        
        /// <summary>
        /// Shows each source name paired with the one alias. Example: Name 'M', AttrName1
        /// 'Material', AttrName2 'NX_Material', MapAlias 'NX_Material' gives Mapper Name:M //
        /// Map-AttrName-1='Material'-&gt;'NX_Material' //
        /// Map-AttrName-2='NX_Material'-&gt;'NX_Material'.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Mapper Name:{0} // Map-AttrName-1='{1}'->'{2}' // Map-AttrName-2='{3}'->'{4}'", 
			                     this.Name, 
			                     this.AttrName1, this.MapAlias, 
			                     this.AttrName2, this.MapAlias);
        }
        
    }
}
