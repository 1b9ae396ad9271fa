/*
 * Checks PostalCodeHelper.Validate. An empty code passes only when it is not mandatory, spaces
 * around a code are accepted, and a code that is too short or that contains a dash fails.
 */
using Bill.Utils.Helpers;
using Xunit;

namespace Bill.Tests
{
    public class PostalCodeHelperTests
    {
        [Theory]
        [InlineData("75001", true, true)]
        [InlineData(" SW1A 1AA ", true, true)]
        [InlineData("", true, false)]
        [InlineData("", false, true)]
        [InlineData("123", true, false)]
        [InlineData("75-001", true, false)]
        public void Validate_ChecksMandatoryLengthAndCharacters(string input, bool isMandatory, bool expected)
        {
            Assert.Equal(expected, PostalCodeHelper.Validate(input, isMandatory));
        }
    }
}
