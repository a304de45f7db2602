using Infragistics.Documents.Excel.Serialization;

namespace Infragistics.Documents.Excel.FormulaUtilities.Tokens
{
	// The tokens of a BIFF8 (.xls) formula by their ptg ids (MS-XLS 2.5.198 Ptg). The factory gives the empty token
	// of an id; the loader's token visitor then reads the token's data.
	internal abstract partial class FormulaToken
	{
		#region CreateSimpleToken

		/// <summary>
		/// Gets the token of a ptg id whose kind the id tells alone (all but PtgAttr, 0x19); null for an id the
		/// library has no token for (the extended ptgs of 0x18, reserved ids).
		/// </summary>
		public static FormulaToken CreateSimpleToken( IBiffRecordStream stream, byte tokenType )
		{
			// Ids 0x01 - 0x1F have no class; from 0x20 on, bits 5-6 give the class and bits 0-4 the kind.
			if ( tokenType < 0x20 )
				return FormulaToken.CreateClasslessToken( tokenType );

			TokenClass tokenClass;
			switch ( ( tokenType >> 5 ) & 0x03 )
			{
				case 1: tokenClass = TokenClass.Reference; break;
				case 2: tokenClass = TokenClass.Value; break;
				default: tokenClass = TokenClass.Array; break;
			}

			switch ( tokenType & 0x1F )
			{
				case 0x00: return new ArrayToken( tokenClass );
				case 0x01: return new FunctionOperator( tokenClass );
				case 0x02: return new FunctionVOperator( tokenClass );
				case 0x03: return new NameToken( tokenClass, true );
				case 0x04: return new RefToken( tokenClass );
				case 0x05: return new AreaToken( tokenClass );
				case 0x06: return new MemAreaOperator( tokenClass );
				case 0x07: return new MemErrOperator( tokenClass );
				case 0x08: return new MemNoMemOperator( tokenClass );
				case 0x09: return new MemFuncOperator( tokenClass );
				case 0x0A: return new RefErrToken( tokenClass );
				case 0x0B: return new AreaErrToken( tokenClass );
				case 0x0C: return new RefNToken( tokenClass );
				case 0x0D: return new AreaNToken( tokenClass );
				case 0x19: return new NameXToken( tokenClass, true );
				case 0x1A: return new Ref3DToken( tokenClass );
				case 0x1B: return new Area3DToken( tokenClass );
				case 0x1C: return new RefErr3dToken( tokenClass );
				case 0x1D: return new AreaErr3DToken( tokenClass );
				default: return null;
			}
		}

		private static FormulaToken CreateClasslessToken( byte tokenType )
		{
			switch ( tokenType )
			{
				case 0x01: return new ExpToken();
				case 0x02: return new TblToken();
				case 0x03: return AddOperator.Instance;
				case 0x04: return SubOperator.Instance;
				case 0x05: return MulOperator.Instance;
				case 0x06: return DivOperator.Instance;
				case 0x07: return PowerOperator.Instance;
				case 0x08: return ConcatOperator.Instance;
				case 0x09: return LTOperator.Instance;
				case 0x0A: return LEOperator.Instance;
				case 0x0B: return EQOperator.Instance;
				case 0x0C: return GEOperator.Instance;
				case 0x0D: return GTOperator.Instance;
				case 0x0E: return NEOperator.Instance;
				case 0x0F: return IsectOperator.Instance;
				case 0x10: return UnionOperator.Instance;
				case 0x11: return RangeOperator.Instance;
				case 0x12: return UplusOperator.Instance;
				case 0x13: return UminusOperator.Instance;
				case 0x14: return PercentOperator.Instance;
				case 0x15: return new ParenToken();
				case 0x16: return MissArgToken.Instance;
				case 0x17: return new StrToken();
				case 0x1C: return new ErrToken();
				case 0x1D: return new BoolToken();
				case 0x1E: return new IntToken();
				case 0x1F: return new NumberToken();
				default: return null;
			}
		}

		#endregion // CreateSimpleToken

		#region CreateComplexToken

		/// <summary>
		/// Gets the token of a PtgAttr (0x19): the byte after the id tells its kind (the bits of
		/// <see cref="AttrTokenBase.AttrType"/>), read here; the loader's visitor reads the rest. Null for a kind the
		/// library has no token for (PtgAttrBaxcel).
		/// </summary>
		public static FormulaToken CreateComplexToken( IBiffRecordStream stream, byte tokenType, ref byte[] data, ref int dataIndex )
		{
			AttrTokenBase.AttrType attrType = (AttrTokenBase.AttrType)stream.ReadByteFromBuffer( ref data, ref dataIndex );

			switch ( attrType )
			{
				case AttrTokenBase.AttrType.Volatile: return new AttrVolatileToken();
				case AttrTokenBase.AttrType.If: return new AttrIfToken();
				case AttrTokenBase.AttrType.Choose: return new AttrChooseToken();
				case AttrTokenBase.AttrType.Skip: return new AttrSkipToken();
				case AttrTokenBase.AttrType.Sum: return new AttrSumToken();
				case AttrTokenBase.AttrType.Space: return new AttrSpaceToken();
				case AttrTokenBase.AttrType.SpaceVolatile: return new AttrSpaceVolitileToken();
				default: return null;
			}
		}

		#endregion // CreateComplexToken
	}
}
