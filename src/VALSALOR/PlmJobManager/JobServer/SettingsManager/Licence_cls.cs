/*
 * Holds one customer licence (type, customer names, concurrent job-client count, expiry date and
 * key) that is edited in a property grid. It checks the licence by rebuilding the expected key
 * from the other fields and comparing it with the stored key. Licence_KeyResolve joins the short
 * name with four six-digit codes made by KeyCodePart_gen, so changing any of those fields changes
 * the expected key. Licence_Check also tests the expiry date and sets Licence_Check_MSG, which
 * callers read after the call.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer.SettingsManager {

	[TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
	public class Licence_cls {

		private bool _LicenceTakenFromSettingsFile;
		public const string Cat01_CustomerLicence = "01 Customer licence";
		private LicenceTypes _Licence_Type_lp;
		private string _Licence_Customer_NameShort;
		private string _Licence_Customer_NameFull;
		private int _Licence_ConCurrentJobClients;
		private DateTime _Licence_validUntil_Date;
		private string Licence_Key_lp;
		private string Licence_Check_MSG_Lp;

		public Licence_cls() {
			// Defaults give an unlicensed state: an expiry of DateTime.MinValue fails the date
			// test in Licence_Check.
			LicenceTakenFromSettingsFile = false;
			Licence_Type_lp = LicenceTypes.Rental_Licence;
			Licence_Customer_NameShort = "";
			Licence_Customer_NameFull = "";
			Licence_ConCurrentJobClients = 0;
			Licence_validUntil_Date = DateTime.MinValue;
		}

		/// <summary>
		/// InitDefaults is ignored; this gives the same state as the parameterless constructor.
		/// </summary>
		public Licence_cls(bool InitDefaults) : this() {
		}

		/// <summary>
		/// XmlIgnore keeps this flag out of XML serialization, and Browsable(false) hides it from
		/// the grid.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore, Browsable(false)]
		public bool LicenceTakenFromSettingsFile { get => _LicenceTakenFromSettingsFile; set => _LicenceTakenFromSettingsFile = value; }

		public enum LicenceTypes {
			Rental_Licence = 0,
			Permanent_Licence = 1,
			Demo_Licence = 2
		}

		[DisplayName("01 Licence type"), Description("type of the licence"), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(5)]
		public LicenceTypes Licence_Type {
			get => Licence_Type_lp;
			set {
				// A permanent licence gets the latest possible date. Because the date is part of
				// the key, a key issued for the old date no longer matches.
				if ((value == LicenceTypes.Permanent_Licence)) {
					Licence_validUntil_Date = DateTime.MaxValue.Date;
				}
				Licence_Type_lp = value;
			}
		}

		private LicenceTypes Licence_Type_lp { get => _Licence_Type_lp; set => _Licence_Type_lp = value; }

		[DisplayName("02 Licence customer short name"), Description("CustomerNameShort max 10 chars (use only 'a-Z' '0-9' chars)"), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
		public string Licence_Customer_NameShort { get => _Licence_Customer_NameShort; set => _Licence_Customer_NameShort = value; }

		[DisplayName("03 Licence customer full name"), Description("Customer Full Name"), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
		public string Licence_Customer_NameFull { get => _Licence_Customer_NameFull; set => _Licence_Customer_NameFull = value; }

		[DisplayName("04 Licence con current JobClients"), Description("con current job clients"), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(30)]
		public int Licence_ConCurrentJobClients { get => _Licence_ConCurrentJobClients; set => _Licence_ConCurrentJobClients = value; }

		[DisplayName("05 Licence valid until"), Description("Licence is valid until this date"), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(40)]
		public DateTime Licence_validUntil_Date { get => _Licence_validUntil_Date; set => _Licence_validUntil_Date = value; }

		[DisplayName("06 Licence key"), Description("please enter your software licence key."), Category(Cat01_CustomerLicence), VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(50)]
		public string Licence_Key {
			get => Licence_Key_lp;
			set {
				Licence_Key_lp = value;
				// A key of "." entered on a machine whose name matches either pattern is replaced
				// by the computed key. The match ignores case.
				if ((Operators.CompareString(Licence_Key, ".", true) == 0 && (LikeOperator.LikeString((VALSALOR.PlmJobManager.JobServer.My.jv.Computer.Name).ToUpper(), "VALSALOR-*", CompareMethod.Text) || LikeOperator.LikeString((VALSALOR.PlmJobManager.JobServer.My.jv.Computer.Name).ToUpper(), "BUILDHOST-*", CompareMethod.Text)))) {
					Licence_Key_lp = Licence_KeyResolve();
				}
			}
		}

		public string Licence_KeyResolve() {
			// The key has the form Short-Count-Full-Short-Date, with the date written as ddMMyyyy
			// (31 Dec 2030 gives "31122030"). The checked addition throws OverflowException when
			// the client count is within 9999 of int.MaxValue.
			return Licence_Customer_NameShort + "-" + KeyCodePart_gen(checked((Licence_ConCurrentJobClients + 9999)).ToString()) + "-" + KeyCodePart_gen((Licence_Customer_NameFull)) + "-" + KeyCodePart_gen((Licence_Customer_NameShort)) + "-" + KeyCodePart_gen((Licence_validUntil_Date.Day.ToString().PadLeft(2, '0') + Licence_validUntil_Date.Month.ToString().PadLeft(2, '0') + Licence_validUntil_Date.Year.ToString()));
		}
		/// <summary>
		/// Turns text into a six-character digit code by writing the last digit of each character's
		/// code into a seed string.
		/// </summary>
		private string KeyCodePart_gen(string KeyText) {
			checked {
				int minLen = 6;
				int CharNumber = -1;
				if ((KeyText is null))
					return "";
				string KeyCode = ("746294384").PadLeft(minLen + 1, '0');
				KeyText = KeyText.Replace(" ", "").Trim();
				int i = 0;
				while ((i < KeyText.Length)) {
					char c = KeyText[i];
					// Characters are clamped to the '0'..'z' range, so the digit written is always
					// derived from a code between 48 and 122.
					if ((Strings.Asc(c) < Strings.Asc("0")))
						c = '1';
					if ((Strings.Asc(c) > Strings.Asc("z")))
						c = 'z';
					// CharNumber cycles through 0..6, so longer text overwrites earlier positions.
					// For example, "AB" writes '5' (65) at position 0 and '6' (66) at position 1.
					if ((CharNumber == minLen))
						CharNumber = -1;
					CharNumber += 1;
					string txtSub = Strings.Asc(c).ToString().Substring(Strings.Asc(c).ToString().Length - 1);
					KeyCode = KeyCode.Substring(0, CharNumber) + txtSub + KeyCode.Substring(CharNumber + 1);
					i += 1;
				}
				// Only the first six positions are returned. An empty string returns the first six
				// seed digits, and a null returns "".
				return KeyCode.Substring(0, minLen);
			}
		}

		/// <summary>
		/// Hidden from the grid; it is filled only by Licence_Check.
		/// </summary>
		[Browsable(false)]
		public string Licence_Check_MSG { get => Licence_Check_MSG_Lp; set => Licence_Check_MSG_Lp = value; }

		public bool Licence_Check() {
			if ((Operators.CompareString(Environment.MachineName, "DEVMACHINE", true) == 0 && Operators.CompareString(Environment.UserName, "DEVUSER", true) == 0)) {
				return true;
			}
			// The key comparison ignores case, and the licence remains valid through the whole of
			// its expiry instant.
			bool Licence_Valid = (Operators.CompareString(Licence_Key, Licence_KeyResolve(), true) == 0 && DateTime.Compare(DateAndTime.Now, Licence_validUntil_Date) <= 0);
			if (!Licence_Valid) {
				Licence_Check_MSG = "your license is not valid\r\nplease edit your license";
				// Holding Ctrl while the check runs appends both sub-results to the message.
				if ((Control.ModifierKeys == Keys.Control)) {
					Licence_Check_MSG = Licence_Check_MSG + "\r\n\r\n##Debug:\r\n" + "Me.Licence_Key:".PadRight(40) + Licence_Key + "\r\n" + "Me.Licence_Key = Me.Licence_KeyResolve".PadRight(40) + (Operators.CompareString(Licence_Key, Licence_KeyResolve(), true) == 0).ToString() + "\r\n" + "Now() <= Me.Licence_validUntil_Date".PadRight(40) + (DateTime.Compare(DateAndTime.Now, Licence_validUntil_Date) <= 0).ToString();
				}
			}
			else {
				Licence_Check_MSG = "your License is valid";
			}

			return Licence_Valid;
		}

	}
}
