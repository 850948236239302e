using System;
using System.ComponentModel;
using Infragistics.WebUI.CalcEngine;
using Infragistics.WebUI.Shared;
using Xunit;

namespace Tests.Calc
{
	public class CalcValueTests
	{
		/// <summary>
		/// Minimal reference whose Value a test can swap. ElementName is always "A1", which is the
		/// name ReferenceNode shows when it is given no display name.
		/// </summary>
		private sealed class Cell : IUltraCalcReference
		{
			public UltraCalcValue Value { get; set; }
			public string ElementName { get { return "A1"; } }
		}

		/// <summary>
		/// This attribute makes LicenseManager.Validate ask UltraLicenseProvider, and the test
		/// below expects that provider to refuse.
		/// </summary>
		[LicenseProvider(typeof(UltraLicenseProvider))]
		private sealed class LicensedThing
		{
		}

		[Fact]
		public void OperatorsComputeAndCompare()
		{
			Assert.Equal(3.5, (double)(new UltraCalcValue("7") / 2));
			Assert.Equal(8.0, (double)((UltraCalcValue)2 ^ 3));
			Assert.Equal(-1.5, (double)((UltraCalcValue)1 - 2.5));
			// Text that parses as a number compares as that number, so "1.0" equals 1.
			Assert.True((bool)(new UltraCalcValue("1.0") == 1));
			Assert.False((bool)(new UltraCalcValue("1.0") != 1));
			// Text that is no number is compared as text.
			Assert.True((bool)(new UltraCalcValue("abc") < "abd"));
			Assert.False((bool)(new UltraCalcValue("abc") == "abd"));
		}

		[Fact]
		public void ConversionsFollowTheEmptyValueRules()
		{
			Assert.Equal(0.0, new UltraCalcValue("").ToDouble());
			Assert.Equal(0, new UltraCalcValue(DBNull.Value).ToInt32());
			Assert.False(new UltraCalcValue("").ToBoolean());
			Assert.True(new UltraCalcValue(0.5).ToBoolean());
			// ToInt rounds down, not toward zero: -2.3 gives -3.
			Assert.Equal(-3, new UltraCalcValue(-2.3).ToInt(null));
			// A value made with no argument has nothing to convert. Unlike "" and DBNull, which
			// read as 0, it throws.
			Assert.Throws<InvalidCastException>(() => new UltraCalcValue().ToDouble());
			// A long is read as ticks. Negative ticks are refused, and the message carries the
			// number.
			Assert.Equal(new DateTime(2000, 1, 2), new UltraCalcValue(new DateTime(2000, 1, 2).Ticks).ToDateTime());
			var negative = Assert.Throws<InvalidCastException>(() => new UltraCalcValue(-5L).ToDateTime());
			Assert.Contains("-5", negative.Message);
		}

		[Fact]
		public void OtherObjectsAreKeptAsText()
		{
			Assert.Equal("01:30:00", new UltraCalcValue(TimeSpan.FromMinutes(90)).ToString());
			Assert.Equal("http://example.org/", new UltraCalcValue(new Uri("http://example.org/")).ToString());
		}

		[Fact]
		public void ExceptionsBecomeTheirErrorCodes()
		{
			UltraCalcValue div;
			try
			{
				div = (UltraCalcValue)1 / 0;
			}
			catch (Exception e)
			{
				div = new UltraCalcValue(e);
			}
			Assert.Equal(UltraCalcErrorCode.Div, div.ToErrorValue().Code);
			Assert.Equal("#DIV/0!", div.ToString());
			Assert.Equal(UltraCalcErrorCode.Num, new UltraCalcValue(new OverflowException()).ToErrorValue().Code);
			Assert.Equal(UltraCalcErrorCode.Num, new UltraCalcValue(new UltraCalcNumberException("n")).ToErrorValue().Code);
			Assert.Equal(UltraCalcErrorCode.Value, new UltraCalcValue(new FormatException()).ToErrorValue().Code);
			// An error operand raises its own error again.
			var raised = Assert.Throws<UltraCalcErrorException>(() => div + 1);
			// The raised exception carries the very same error value object, not a copy with the
			// same code.
			Assert.Same(div.ToErrorValue(), new UltraCalcValue(raised).ToErrorValue());
		}

		[Fact]
		public void ReferencesAreFollowedToTheirValue()
		{
			var cell = new Cell { Value = 4 };
			var value = new UltraCalcValue(cell);
			Assert.Equal(6.0, (double)(value + 2));
			cell.Value = new UltraCalcErrorValue(UltraCalcErrorCode.Num, "bad");
			Assert.True(value.IsError());
			Assert.Same(cell, new UltraCalcValue(new UCReference(cell)).ToReference());

			// A non-reference value turned into a reference gives one named "#REF!" whose value is
			// a Reference error.
			IUltraCalcReference none = new UltraCalcValue(3).ToReference();
			Assert.Equal("#REF!", none.ElementName);
			Assert.Equal(UltraCalcErrorCode.Reference, none.Value.ToErrorValue().Code);
		}

		[Fact]
		public void ReferenceNodeShowsItsName()
		{
			var cell = new Cell();
			Assert.Equal("Total", new ReferenceNode(cell, null, false, "Total").DisplayNameResolved);
			Assert.Equal("A1", new ReferenceNode(cell, null, false).DisplayNameResolved);
			Assert.Null(new ReferenceNode().DisplayNameResolved);
		}

		[Fact]
		public void ValidateRefusesALicence()
		{
			Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(LicensedThing), new LicensedThing()));
		}
	}
}
