/*
 * Wraps one formula value (a number, string, bool, date, DBNull, null, error value or cell
 * reference) and gives the calc engine one place to convert, compare and combine such values.
 * Construction normalizes the input: convertible values, references and error values are kept as
 * they are, exceptions become error values, and other objects become strings. The conversion
 * methods share one pattern. A convertible value is converted directly, with null-like values
 * usually mapped to zero or false. A reference is resolved through its own Value and converted
 * again. An error value is asked to raise itself, and anything else fails with
 * InvalidCastException. The operators build on these conversions, so arithmetic and comparisons
 * always go through doubles first.
 */
using System;
using System.Globalization;
using System.Text;

namespace Infragistics.WebUI.CalcEngine
{
    /// <summary>
    /// A class that encapsulates a value that could be returned when calculating formulas.
    /// </summary>
    public class UltraCalcValue : UltraCalcFormulaToken,IConvertible
    {
        /// <summary>
        /// Holds the wrapped content; the Is* checks and To* conversions branch on its runtime
        /// type, and reference values are only followed when one of those members is called.
        /// </summary>
        private object value;

        #region Constructors

        /// <summary>
        /// Creates a new calc value that represents a null
        /// </summary>
        public UltraCalcValue()
        {
            // Marks this token as a plain value so formula evaluation treats it as an operand
            // rather than an operator or reference token.
            TokenType = UltraCalcFormulaTokenType.eValue;
            value = null;	// just to be explicit
        }

        /// <summary>
        /// Creates a new calc value initialized with the specified value.
        /// </summary>
        /// <param name="initialValue">An initial value that must be an IConvertible, UltraCalcErrorValue, or null (can support other numeric types also)</param>
        public UltraCalcValue(object initialValue)
        {
            TokenType = UltraCalcFormulaTokenType.eValue;
            // Checks the accepted kinds first; strings, numbers, DateTime and DBNull all implement
            // IConvertible and are stored unchanged, so later conversions see their real type.
            if (initialValue == null
                || initialValue is IConvertible
                || initialValue is IUltraCalcReference
                || initialValue is UltraCalcErrorValue)
            {
                this.value = initialValue;
            }
            else
            {
                // An exception passed as a value is mapped to an error value by ExceptionHandler,
                // so failures caught during evaluation can flow on as ordinary results.
                if (initialValue is System.Exception)
                {
                    this.ExceptionHandler((System.Exception)initialValue);
                }
                else
                {
                    if(initialValue is IFormattable)
                    {
                        // Non-convertible formattable objects are flattened to invariant text; for
                        // example a TimeSpan of ninety minutes is stored as "01:30:00", whatever
                        // the current culture.
                        this.value = ((IFormattable)initialValue).ToString(null, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.value = initialValue.ToString();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Overloaded implicit constructor from a double.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(double d)
        {
            // Assigns the field directly instead of using the object constructor, so the boxed
            // double is stored without going through its type checks; the other implicit
            // conversions from primitives follow the same pattern.
            UltraCalcValue v = new UltraCalcValue();
            v.value = d;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor to a double.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator double(UltraCalcValue v)
        {
            return v.ToDouble(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Overloaded implicit constructor from a DBNull.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(System.DBNull d)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = d;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor to a DBNull.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator System.DBNull(UltraCalcValue v)
        {
            // Returns DBNull.Value whatever the wrapped content is, so this conversion never
            // reflects the value itself.
            return DBNull.Value;
        }

        /// <summary>
        /// Overloaded implicit constructor from an int.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(int i)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = i;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor to an int.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator int(UltraCalcValue v)
        {

            // Uses ToInt32, which keeps the conversion rules of the underlying type, rather than
            // ToInt, which floors first.
            return v.ToInt32(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Overloaded implicit constructor from a long.
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(long l)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = l;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor to a long.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator long(UltraCalcValue v)
        {
            // Goes through ToInt64, so a wrapped DateTime converts to its tick count instead of
            // failing.
            return v.ToInt64(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Overload implicit constructor from a bool.
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(bool b)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = b;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor to a bool.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator bool(UltraCalcValue v)
        {
            // Numeric values convert by comparing with zero in ToBoolean, so an implicit bool of
            // 0.0 is false and of 3 is true.
            return v.ToBoolean(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Overloaded implicit constructor from a string.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(string s)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = s;
            return v;
        }

        /// <summary>
        /// Overloaded implicit constructor from an UltraCalcErrorValue.
        /// </summary>
        /// <param name="errorValue"></param>
        /// <returns></returns>
        public static implicit operator UltraCalcValue(UltraCalcErrorValue errorValue)
        {
            UltraCalcValue v = new UltraCalcValue();
            v.value = errorValue;
            return v;
        }


        /// <summary>
        /// Overloaded implicit constructor to a string.
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public static implicit operator string(UltraCalcValue v)
        {
            // Uses the invariant culture, so a wrapped 1.5 becomes "1.5" even under a culture that
            // writes decimal commas.
            return v.ToString(CultureInfo.InvariantCulture);
        }

        // Operator overloading
        /// <summary>
        /// Overload the + operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator+(UltraCalcValue x,UltraCalcValue y)
        {
            // Both operands are converted to double first, so "3" + 4 yields 7.0 and an empty or
            // null operand counts as 0; the sum is boxed through the object constructor.
            return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) + y.ToDouble(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Overload the - operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator-(UltraCalcValue x,UltraCalcValue y)
        {
            // Follows the same double conversion as addition, so mixed strings and numbers
            // subtract numerically.
            return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) - y.ToDouble(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Overload the * operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator*(UltraCalcValue x,UltraCalcValue y)
        {
            // Multiplies as doubles; a conversion failure in either operand propagates as an
            // exception rather than an error value.
            return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) * y.ToDouble(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Overload the / operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator/(UltraCalcValue x,UltraCalcValue y)
        {
            // Both operands are converted before the zero check, so a conversion failure in either
            // one is thrown before any division takes place.
            double a = x.ToDouble(CultureInfo.InvariantCulture);
            double b = y.ToDouble(CultureInfo.InvariantCulture);
            // An explicit zero check is needed because double division by zero yields infinity
            // instead of throwing; throwing lets ExceptionHandler later map it to the Div error
            // code.
            if (b == 0.0)
            {
                throw new DivideByZeroException();
            }
            return new UltraCalcValue(a/b);
        }

        /// <summary>
        /// Overload the == operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator==(UltraCalcValue x,UltraCalcValue y)
        {
            // Returns an UltraCalcValue rather than a bool; code like if (a == b) still compiles
            // because the implicit bool conversion is applied to the result.
            try
            {
                // The casts to object make these null checks use reference equality; comparing x
                // == null directly would call this same operator again and recurse.
                if((object)x==null)
                {
                    // if y is null, then they're equal
                    return new UltraCalcValue((object)y==null);
                }
                // Only y can be null here, because the x-null case has already returned.
                if((object)y==null)
                {
                    // if not, then they're never equal since x is not null
                    return new UltraCalcValue(false);
                }
                // otherwise try to convert to doubles
                return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) == y.ToDouble(CultureInfo.InvariantCulture) ? true : false);
            }
            catch
            {
                // Not using CultureInfo.CurrentCulture here
                int r = String.Compare(x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture));
                return new UltraCalcValue(r==0 ? true : false);
            }
        }

        /// <summary>
        /// Overload the != operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator!=(UltraCalcValue x,UltraCalcValue y)
        {
            // x==y yields an UltraCalcValue, ! applies to it through the implicit bool conversion,
            // and the resulting bool is wrapped again through the implicit conversion from bool.
            return !(x==y);
        }

        /// <summary>
        /// Overload the &lt; operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator<(UltraCalcValue x,UltraCalcValue y)
        {
            // Numeric comparison is tried first, so "10" < "9" compares 10.0 with 9.0 and is
            // false, though the two strings would order the other way.
            try
            {
                return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) < y.ToDouble(CultureInfo.InvariantCulture) ? true : false);
            }
            catch
            {
                // Not using CultureInfo.CurrentCulture here
                return new UltraCalcValue(String.Compare(x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture)) < 0 ? true : false);
            }
        }

        /// <summary>
        /// Overload the &lt;= operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator<=(UltraCalcValue x,UltraCalcValue y)
        {
            // Uses the same numeric-then-string fallback as the less-than operator, so "apple" <=
            // "banana" falls back to comparing the strings and is true.
            try
            {
                return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) <= y.ToDouble(CultureInfo.InvariantCulture) ? true : false);
            }
            catch
            {
                // Not using CultureInfo.CurrentCulture here
                return new UltraCalcValue(String.Compare(x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture)) <= 0 ? true : false);
            }
        }

        /// <summary>
        /// Overload the &gt; operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator>(UltraCalcValue x,UltraCalcValue y)
        {
            // Falls back to string comparison when either side is non-numeric, so numbers and
            // words are compared as text in that case.
            try
            {
                return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) > y.ToDouble(CultureInfo.InvariantCulture) ? true : false);
            }
            catch
            {
                // Not using CultureInfo.CurrentCulture here
                return new UltraCalcValue(String.Compare(x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture)) > 0 ? true : false);
            }
        }

        /// <summary>
        /// Overload the &gt;= operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator>=(UltraCalcValue x,UltraCalcValue y)
        {
            // Behaves like the greater-than operator with equality included; two equal non-numeric
            // strings compare as 0 and give true.
            try
            {
                return new UltraCalcValue(x.ToDouble(CultureInfo.InvariantCulture) >= y.ToDouble(CultureInfo.InvariantCulture) ? true : false);
            }
            catch
            {
                // Not using CultureInfo.CurrentCulture here
                return new UltraCalcValue(String.Compare(x.ToString(CultureInfo.InvariantCulture), y.ToString(CultureInfo.InvariantCulture)) >= 0 ? true : false);
            }
        }

        /// <summary>
        /// Overload the ^ operator for UltraCalcValues.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static UltraCalcValue operator^(UltraCalcValue x,UltraCalcValue y)
        {
            // In formulas ^ means power, not exclusive or, so 2 ^ 3 gives Math.Pow(2, 3) = 8.0.
            return new UltraCalcValue(Math.Pow(x.ToDouble(CultureInfo.InvariantCulture),y.ToDouble(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Returns the hash code of the underlying value.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashes the wrapped value so the result pairs with Equals, which also compares the
            // wrapped value; a null value hashes to 0.
            if(this.value != null)
            {
                return this.value.GetHashCode();
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        ///  Overload the equals method for UltraCalcValues.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Compares the wrapped content against obj itself, so Equals(5) is true for a wrapped
            // boxed 5, and two null values match through the reference check.
            return this.value == obj || (this.value != null && this.value.Equals(obj));
        }

        /// <summary>
        /// Converts the value of a String representation to a 32-bit  signed integer.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public int ToInt(IFormatProvider provider)
        {
            // Unlike ToInt32, this floors before converting, so 2.7 gives 2 and -2.5 gives -3,
            // while Convert.ToInt32 rounds to nearest even.
            if(this.value is IConvertible)
            {
                // Null, empty string and DBNull are all null under IsNull and become 0 instead of
                // throwing.
                if(this.IsNull())
                {
                    return 0;
                }
                return Convert.ToInt32(Math.Floor(((IConvertible)value).ToDouble(provider)));
            }
            else
            {
                if(this.value is IUltraCalcReference)
                {
                    // A reference is resolved through its current Value and converted with the
                    // same rules.
                    return ((IUltraCalcReference)this.value).Value.ToInt(provider);
                }
                else
                {
                    throw new System.InvalidCastException("ToInt conversion error");
                }
            }
        }

        /// <summary>
        /// Picks the error result for a two-operand operation: an operand already holding an error
        /// value takes priority, x before y, and otherwise a Value error is built whose message
        /// says whether an operand was null or merely unusable.
        /// </summary>
        private void ErrorOperands(UltraCalcValue x,UltraCalcValue y)
        {
            if(x.value is UltraCalcErrorValue)
            {
                // Stores the operand wrapper x itself as the value, not the error value it
                // contains.
                value = x;
            }
            else
            {
                if(y.value is UltraCalcErrorValue)
                {
                    value = y;
                }
                else
                {
                    if(x.value == null || y.value == null)
                    {
                        value = new UltraCalcErrorValue(UltraCalcErrorCode.Value,UCSR.GetString("Error_NullOperand"));
                    }
                    else
                    {
                        value = new UltraCalcErrorValue(UltraCalcErrorCode.Value,UCSR.GetString("Error_InvalidOperand"));
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps exception types to formula error codes; the checks run from most specific to most
        /// general, so their order decides the resulting code.
        /// </summary>
        private void ExceptionHandler(System.Exception e)
        {
            // An exception that already carries a calc error value passes that value on unchanged,
            // with no new wrapping.
            if(e is UltraCalcErrorException)
            {
                value = ((UltraCalcErrorException)e).Value;
                return;
            }
            // This check must come before ArithmeticException, its base class, or division by zero
            // would be reported as Num instead of Div.
            if(e is DivideByZeroException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Div,e.Message,e);
                return;
            }
            // Catches the remaining arithmetic failures, such as OverflowException, as Num errors.
            if(e is ArithmeticException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Num,e.Message,e);
                return;
            }
            if(e is InvalidCastException )
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Num,e.Message,e);
                return;
            }
            if(e is FormatException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value,e.Message,e);
                return;
            }
            if(e is UltraCalcValueException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value,e.Message,e);
                return;
            }
            if(e is UltraCalcNumberException)
            {
                this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Num,e.Message,e);
                return;
            }
            // Any other exception falls back to a Value error that keeps the message and the
            // original exception.
            this.value = new UltraCalcErrorValue(UltraCalcErrorCode.Value,e.Message,e);
        }

        /// <summary>
        /// Return the underlying value as an IUltraCalcReference.
        /// </summary>
        /// <returns></returns>
        public IUltraCalcReference ToReference()
        {
            // A UCReference holder is unwrapped to its inner reference before the direct
            // IUltraCalcReference case is tried.
            if(this.value is UCReference)
            {
                return ((UCReference)this.value).Reference;
            }
            else
            {
                if(this.value is IUltraCalcReference)
                {
                    return (IUltraCalcReference)this.value;
                }
                else
                {
                    // An error value is asked to raise its exception; if that call returns, the
                    // method still falls through to a reference-error result.
                    if(this.value is UltraCalcErrorValue)
                    {
                        ((UltraCalcErrorValue)this.value).RaiseException();
                    }
                    // Non-reference content yields a new reference error object rather than null,
                    // so callers always get a reference to work with.
                    return new UltraCalcReferenceError(UCSR.GetString("Value_UCErrorCode_Reference"),UCSR.GetString("Error_InvalidReference"));
                }
            }
        }

        /// <summary>
        /// Return the underlying value as an UltraCalcErrorValue.
        /// </summary>
        /// <returns></returns>
        public UltraCalcErrorValue ToErrorValue()
        {
            // Follows a reference to its current value; non-error content returns null because of
            // the as cast.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.ToErrorValue();
            }
            else  
            {
                return this.value as UltraCalcErrorValue;
            }
        }

        /// <summary>
        /// serializes the value of this object as a string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Always formats with the invariant culture, matching the implicit string conversion.
            return this.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Is this value a IUltraCalcReference?
        /// </summary>
        /// <returns></returns>
        public bool IsReference()
        {
            // Checks only the wrapper's own content; unlike the other Is* checks it does not look
            // through the reference.
            return this.value is IUltraCalcReference;
        }

        /// <summary>
        /// Is this value a UltraCalcErrorValue?
        /// </summary>
        /// <returns></returns>
        public bool IsError()
        {
            // Looks through a reference, so a reference whose current value is an error counts as
            // an error.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.IsError();
            }
            return this.value is UltraCalcErrorValue;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            // Also looks through references, so the check applies to the value the reference
            // points at.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.IsNull();
            }
            else
            {
                if(this.value != null)
                {
                    // A non-empty string or any other non-null object is null only when it is
                    // DBNull; for example "" is null but "0" is not.
                    if(!(this.value is string) || ((string)this.value).Length!=0)
                    {
                        // DBNull.Value is a singleton, so this reference comparison is enough to
                        // detect it.
                        return this.value == System.DBNull.Value;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsDBNull()
        {
            // Unlike IsNull, an empty string or a null field does not count here; only DBNull
            // itself does.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.IsDBNull();
            }
            else
            {
                return this.value == System.DBNull.Value;
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsString()
        {
            // A wrapped DateTime or number is not a string here even though ToString can always
            // format it.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.IsString();
            }
            else
            {
                return this.value is string;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsBoolean()
        {
            // Only a real bool counts; numbers that convert to booleans in ToBoolean are not
            // booleans here.
            if(this.value is IUltraCalcReference)
            {
                return ((IUltraCalcReference)this.value).Value.IsBoolean();
            }
            else
            {
                return this.value is bool;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public object Value
        {
            // Returns the raw content without following references, so callers can see a reference
            // or error object itself.
            get
            {
                return this.value;
            }
        }

        #region IConvertible Implementation

        /// <summary>
        /// Explicit interface implementation: callable only through an IConvertible cast, and then
        /// follows the same null-to-zero pattern as ToInt32.
        /// </summary>
        ulong IConvertible.ToUInt64(IFormatProvider provider)
        {
            // Strings, numbers and DBNull land here; the IsNull check below comes first because
            // converting an empty string or DBNull to a number would throw.
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)this.value).ToUInt64(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                // The reference's Value is itself an UltraCalcValue, so this cast re-enters these
                // conversion methods and resolves nested references one level at a time.
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToUInt64(provider);
            }
            // Error values are not converted; they are asked to raise their own exception first,
            // and InvalidCastException follows if that call returns.
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// Has no IsNull shortcut, so an empty string or DBNull goes straight to the underlying
        /// conversion instead of giving 0.
        /// </summary>
        sbyte IConvertible.ToSByte(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                return ((IConvertible)this.value).ToSByte(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToSByte(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new System.InvalidCastException();
        }

       
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public double ToDouble()
        {
            // The parameterless overloads all use the invariant culture, so "1.5" parses the same
            // on every machine.
            return this.ToDouble(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public double ToDouble(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                // Null-like values (empty string, DBNull) give 0 here, which is what lets blank
                // cells act as zero in arithmetic.
                if(this.IsNull())
                {
                    return 0;
                }
                // Strings are parsed with the provider; "abc" throws FormatException, which the
                // comparison operators catch to fall back to text comparison.
                return ((IConvertible)value).ToDouble(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToDouble(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public DateTime ToDateTime()
        {
            return this.ToDateTime(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public DateTime ToDateTime(IFormatProvider provider)
        {
            // An Int64 is read as a tick count, the same form ToInt64 produces from a DateTime, so
            // a date stored as ticks converts back to the same date.
            if (this.value is Int64)
            {
                try
                {
                    return new DateTime((Int64)this.value);
                }
                catch (ArgumentOutOfRangeException argOutOfRangeEx)
                {
                    // DateTime.MinValue.Ticks is 0, so any negative tick count reaches this first
                    // branch; counts past MaxValue.Ticks reach the second, and each gets its own
                    // message.
                    if ((Int64)value < DateTime.MinValue.Ticks)
                        throw new InvalidCastException(Infragistics.WebUI.Shared.SR.GetString("Error_CannotConvertNegativeTicks", (Int64)this.value), argOutOfRangeEx);
                    else if ((Int64)value > DateTime.MaxValue.Ticks)
                        throw new InvalidCastException(Infragistics.WebUI.Shared.SR.GetString("Error_CannotConvertInt64ToDateTime", (Int64)this.value), argOutOfRangeEx);
                }
            }

            // Other convertible values use the standard conversion; strings are parsed with the
            // provider, while most numeric types throw InvalidCastException.
            if(this.value is IConvertible)
            {
                return ((IConvertible)value).ToDateTime(provider);
            }
            // The reference's current value is converted, so a referenced Int64 goes through the
            // same tick handling inside that value.
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToDateTime(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public float ToSingle()
        {
            return this.ToSingle(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public float ToSingle(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToSingle(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToSingle(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool ToBoolean()
        {
            return this.ToBoolean(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public bool ToBoolean(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                // Blank values count as false before any type-specific conversion is attempted.
                if(this.IsNull())
                {
                    return false;
                }
                // Strings and bools use their own rules (a string must read "True" or "False");
                // other convertible values go through double, so 0.0 is false and any other
                // number, such as -2, is true.
                if ( this.IsString() || this.IsError() || this.IsBoolean() )
                    return ((IConvertible)value).ToBoolean(provider);
                return ((IConvertible)value).ToDouble(provider)==0.0 ? false : true;
            }
            if(this.value is IUltraCalcReference)
            {
               
                // A referenced value is converted by its own ToBoolean, so the same string and
                // number rules apply to it.
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToBoolean(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public int ToInt32()
        {
            return this.ToInt32(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public int ToInt32(IFormatProvider provider)
        {
            // An empty string or DBNull gives 0; other values use the standard conversion, which
            // for a double rounds to the nearest even integer, so 2.5 becomes 2.
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return (((IConvertible)value).ToInt32(provider));
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToInt32(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// Explicit interface member: callable only through an IConvertible cast, with the same
        /// null-to-zero rule.
        /// </summary>
        ushort IConvertible.ToUInt16(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToUInt16(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToUInt16(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public short ToInt16()
        {
            return this.ToInt16(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public short ToInt16(IFormatProvider provider)
        {
            // Same pattern as ToInt32; values outside the short range throw OverflowException from
            // the underlying conversion.
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToInt16(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToInt16(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public string ToString(IFormatProvider provider)
        {
            // Strings come back as they are and numbers are formatted with the provider; DBNull
            // formats as an empty string.
            if(this.value is IConvertible)
            {
                return ((IConvertible)value).ToString(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToString(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                // Error values use their own ToString, so a failed formula shows the error's text
                // instead of throwing.
                return ((UltraCalcErrorValue)this.value).ToString();
            }
            if(this.value is UltraCalcErrorException)
            {
                return ((UltraCalcErrorException)this.value).ToString();
            }
            // A null value becomes the empty string, which IsNull also treats as null, so the two
            // stay consistent.
            if(this.value == null)
            {
                return "";
            }
            else
            {
                return value.ToString();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public byte ToByte()
        {
            return this.ToByte(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public byte ToByte(IFormatProvider provider)
        {
            // Has no IsNull shortcut; an empty string or DBNull is passed to the underlying
            // conversion, which may throw.
            if(this.value is IConvertible)
            {
                return ((IConvertible)value).ToByte(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToByte(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public char ToChar()
        {
            return this.ToChar(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public char ToChar(IFormatProvider provider)
        {
            // Has no null shortcut either; conversion rules are those of the underlying type, so a
            // one-character string converts but a double throws InvalidCastException.
            if(this.value is IConvertible)
            {
                return ((IConvertible)value).ToChar(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToChar(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public long ToInt64()
        {
            return this.ToInt64(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public long ToInt64(IFormatProvider provider)
        {
            // DateTime is checked before the general convertible case, because DateTime's own
            // ToInt64 throws; here it gives ticks, which ToDateTime turns back into a date.
            if(this.value is DateTime)
            {
                return ((DateTime)value).Ticks;
            }
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToInt64(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToInt64(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public TypeCode GetTypeCode()
        {
            // Only a convertible value reports its own code; null, references and error values
            // report Empty.
            if(this.value!=null && this.value is IConvertible)
            {
                return ((IConvertible)value).GetTypeCode();
            }
            else
            {
                return TypeCode.Empty;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public decimal ToDecimal()
        {
            return this.ToDecimal(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public decimal ToDecimal(IFormatProvider provider)
        {
            // Blank values give 0m; others follow the underlying conversion, so "1.25" parses with
            // the invariant culture to 1.25m.
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToDecimal(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToDecimal(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="conversionType"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        public object ToType(Type conversionType,IFormatProvider provider)
        {
            // Delegates entirely to the underlying value's conversion with no null shortcut.
            if(this.value is IConvertible)
            {
                return ((IConvertible)value).ToType(conversionType,provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToType(conversionType,provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// Explicit interface member completing IConvertible; behaves like ToInt32 but for the
        /// unsigned 32-bit range.
        /// </summary>
        uint IConvertible.ToUInt32(IFormatProvider provider)
        {
            if(this.value is IConvertible)
            {
                if(this.IsNull())
                {
                    return 0;
                }
                return ((IConvertible)value).ToUInt32(provider);
            }
            if(this.value is IUltraCalcReference)
            {
                return ((IConvertible)((IUltraCalcReference)this.value).Value).ToUInt32(provider);
            }
            if(this.value is UltraCalcErrorValue)
            {
                ((UltraCalcErrorValue)this.value).RaiseException();
            }
            throw new InvalidCastException();
        }
        #endregion
    }
}
