/*
 * Unit tests for CkrFunc's conversions: numbers and numeric text to int, null and DBNull to 0 or
 * empty text, and exact yyyyMMdd parsing.
 */
using System;
using CKRBASELIBRARY;
using Xunit;

namespace CKRBASELIBRARY.Tests
{
    /// <summary>
    /// The conversions that every grid row of CKRGETYM rests on.
    /// </summary>
    public class CkrFuncTests
    {
        [Fact]
        public void CnvCInt_ReadsNumbersAndGivesZeroForNullDBNullAndOtherText()
        {
            // A boxed int goes through ToString and is parsed back unchanged.
            Assert.Equal(202404, CkrFunc.CnvCInt(202404));
            Assert.Equal(16, CkrFunc.CnvCInt("16"));
            Assert.Equal(0, CkrFunc.CnvCInt(DBNull.Value));
            Assert.Equal(0, CkrFunc.CnvCInt(null));
            // Text that is not a number yields 0 rather than an exception.
            Assert.Equal(0, CkrFunc.CnvCInt("済"));
        }

        [Fact]
        public void CnvCStr_GivesEmptyTextForNullAndDBNull()
        {
            Assert.Equal("済", CkrFunc.CnvCStr("済"));
            Assert.Equal("", CkrFunc.CnvCStr(DBNull.Value));
            Assert.Equal("", CkrFunc.CnvCStr(null));
        }

        [Fact]
        public void CnvDateToStr_ParsesYyyyMMddAndRejectsOtherText()
        {
            // A six-digit year-month followed by "01" gives the first day of that month.
            Assert.Equal(new DateTime(2024, 4, 1), CkrFunc.CnvDateToStr("202404" + "01", "yyyyMMdd"));
            Assert.Equal(new DateTime(2025, 1, 31), CkrFunc.CnvDateToStr("20250131", "yyyyMMdd"));
            // A DBNull day reads as 0, which is no date.
            Assert.Throws<FormatException>(() => CkrFunc.CnvDateToStr("0", "yyyyMMdd"));
        }
    }
}
