/*
 * Pins the exact strings the three number-word methods return, leading and trailing spaces
 * included, and the doubles Evaluate returns for well-formed rows, divisions by zero and rows with
 * a dangling operator.
 */
using Xunit;

/// <summary>
/// The number words that every reading of numbers and calculations is built from, and the
/// evaluation of a row of math cards.
/// </summary>
public class RulesTests
{
    [Theory]
    [InlineData(0, "zero")]
    [InlineData(15, "fifteen")]
    [InlineData(40, "forty")]
    [InlineData(1234, "one thousand two hundred thirty four")]
    [InlineData(2000000, "two million ")]
    [InlineData(-21, "minus twenty one")]
    public void EnglishNumberWords(int number, string words)
    {
        // Round hundreds, thousands and millions keep a trailing space in the expected words, so
        // any change to the spacing fails these cases.
        Assert.Equal(words, mainControl.NumberToWords_english(number));
    }

    [Theory]
    [InlineData(0, "sıfır")]
    [InlineData(10, "on")]
    [InlineData(11, "on bir")]
    [InlineData(100, "yüz ")]
    [InlineData(1000, "bin ")]
    [InlineData(2345, "iki bin üç yüz kırk beş")]
    [InlineData(-7, "eksi yedi")]
    public void TurkishNumberWords(int number, string words)
    {
        // 10 is "on" alone and 11 is "on bir". As in English, a round hundred or thousand ends in
        // a space.
        Assert.Equal(words, mainControl.NumberToWords_turkish(number));
    }

    [Theory]
    [InlineData(0, "null")]
    [InlineData(1, "ein")]
    [InlineData(16, "sechszehn")]
    [InlineData(21, "ein und zwanzig")]
    [InlineData(300, "drei hundert ")]
    [InlineData(1000000, " eineMillion ")]
    [InlineData(3000000, "drei millionen ")]
    [InlineData(-30, "minus dreißig")]
    public void GermanNumberWords(int number, string words)
    {
        // Units come before tens, with "und" as a separate word, so 21 gives "ein und zwanzig".
        // One million alone is " eineMillion ", with a space on each side, while three million is
        // "drei millionen ".
        Assert.Equal(words, mainControl.NumberToWords_deutsch(number));
    }

    [Theory]
    [InlineData("3+4", 7)]
    [InlineData("2*3-1", 5)]
    [InlineData("10/4", 2.5)]
    [InlineData("3.5*2", 7)]
    [InlineData("-5", -5)]
    [InlineData("5/0", double.PositiveInfinity)]
    public void EvaluateOperators(string expression, double value)
    {
        // The values are compared exactly as doubles. 10/4 gives 2.5, so the division is not
        // integer division, and 5/0 gives positive infinity rather than an error.
        Assert.Equal(value, NumberControl.Evaluate(expression));
    }

    [Fact]
    public void EvaluateZeroByZeroIsNaN()
    {
        Assert.True(double.IsNaN(NumberControl.Evaluate("0/0")));
    }

    [Theory]
    [InlineData("3+")]
    [InlineData("*4")]
    public void EvaluateRowThatDoesNotEvaluate(string expression)
    {
        // A row whose operator lacks an operand gives the fixed value -66666.125 rather than
        // throwing.
        Assert.Equal(-66666.125, NumberControl.Evaluate(expression));
    }
}
