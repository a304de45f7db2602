/*
 * Classifies an object CLI name by its prefix: "@DB" gives TC, "@FS/" gives NATIV, and anything
 * else gives FromObject.
 */
using VALSALOR.Tools;
using System;
using System.Runtime.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.ObjectData
{
	public class Prop
	{
		public static IntegrationType_enum IsIntegrationType(string ObjectCLiName_p)
		{
			IntegrationType_enum objectType_p;
			// Prefixes are checked case-sensitively, so "@db" falls through to FromObject, and a
			// null name throws.
			if (ObjectCLiName_p.StartsWith("@DB"))
			{
				objectType_p = IntegrationType_enum.TC;
			}
			else
			{
				if (ObjectCLiName_p.StartsWith("@FS/"))
				{
					objectType_p = IntegrationType_enum.NATIV;
				}
				else
				{
					objectType_p = IntegrationType_enum.FromObject;
				}
			}
			return objectType_p;
		}
	}
}
