/*
 * Models one effect style entry. The optional Scene3d and Sp3d children are stored directly, and
 * every other accepted effect property goes to an EG_EffectProperties group created on first use.
 * SetProperty does the routing, so the group sees only ids that the two explicit cases do not
 * claim.
 */
using System.Xml.Serialization;
using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML
{
    /// <summary>
	/// CT_EffectStyleItem
	/// </summary>
	internal class CT_EffectStyleItem : Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty
	{
		#region Construction

		/// <summary>
		/// ctor.
		/// </summary>
		public CT_EffectStyleItem()
		{
		}
		#endregion Construction

		#region Private Vars

		private CT_Scene3D scene3dField;

		private CT_Shape3D sp3dField;

		/// <summary>
		/// Stays null until Group is first read. The getter then creates one instance and keeps it
		/// for the lifetime of the object.
		/// </summary>
		private EG_EffectProperties _group;

		#endregion //Private Vars	
	
		#region Public Properties

        /// <summary>
        /// the Scene3d property
        /// </summary>
        public CT_Scene3D Scene3d 
		{
			get { return this.scene3dField; }
			set { this.scene3dField = value; }
		}

        /// <summary>
        /// the Sp3d property
        /// </summary>
        public CT_Shape3D Sp3d 
		{
			get { return this.sp3dField; }
			set { this.sp3dField = value; }
		}


		/// <summary>
		/// Collection<EffectProperties>
		/// </summary>
		public EG_EffectProperties Group 
		{
			get 
			{
				if (this._group == null)
				{
					this._group = new EG_EffectProperties();
				}
				return this._group;
			}
		}

		#endregion //Public Properties

		#region ISupportSetProperty Members

        public void SetProperty(Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Scene3d:
                    this.Scene3d = value as CT_Scene3D;
                    break;
                case Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds.Sp3d:
                    this.Sp3d = value as CT_Shape3D;
                    break;
                default:
                    // Ids other than Scene3d and Sp3d reach the group only if HasProperty accepts
                    // them; anything else is discarded. Reaching this line creates the group even
                    // when the id is then rejected.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                        return;
                    }
                    break;
            }
        }

		#endregion

		/// <summary>
		/// returns a nlog-friendly string representation of this class instance
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Type type = this.GetType();
			return type != null ? type.Name : base.ToString();
		}
	}
} 
