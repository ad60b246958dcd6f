/*
 * Feeds characters to two TextMeshPro input validators and checks the returned character, the text
 * and the caret, then checks the number formatting in utils. The assembly attribute turns off
 * parallel runs, so the tests that share static Host and Game state run one at a time.
 */
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The text-input validators and the number formatting that every screen uses.
public class UtilsTests {
    [Fact]
    public void DigitValidatorAcceptsOnlyDigits() {
        var v = ScriptableObject.CreateInstance<TMP_DigitValidator>();
        string text = "12"; int pos = 2;
        // An accepted character is returned and inserted at the caret, leaving "123" with the
        // caret at 3.
        Assert.Equal('3', v.Validate(ref text, ref pos, '3'));
        // A rejected character returns '\0' and leaves the text and caret as they are.
        Assert.Equal(('\0', "123", 3), (v.Validate(ref text, ref pos, 'a'), text, pos));
        pos = 1; // the caret between the first two digits
        v.Validate(ref text, ref pos, '4');
        // Inserting '4' at caret 1 gives "1423" and moves the caret to 2.
        Assert.Equal(("1423", 2), (text, pos));
    }

    [Fact]
    public void PhoneNumberValidatorBuildsTheFormat() {
        var v = ScriptableObject.CreateInstance<TMP_PhoneNumberValidator>();
        string text = ""; int pos = 0;
        foreach (char c in "1234567890") v.Validate(ref text, ref pos, c);
        // Ten digits fill the format, and the caret ends after the last one, at 14.
        Assert.Equal(("(123) 456-7890", 14), (text, pos));
        Assert.Equal('\0', v.Validate(ref text, ref pos, '-'));
    }

    [Fact]
    public void NumbersReadWithSuffixes() {
        Host.Reset();
        new GameObject("implicitPlayer").AddComponent<playerManager>();
        // Values of a thousand or more get a suffix and two decimals; values below a thousand drop
        // the fraction.
        Assert.Equal("1.23M", utils.floatToStr(1234567f));
        Assert.Equal("-1.50K", utils.floatToStr(-1500f));
        Assert.Equal("500", utils.floatToStr(500.4f));
        Assert.Equal("inf", utils.floatToStr(1e36f));
        // From 1e37 up, a different marker string is returned than at 1e36.
        Assert.Equal("@#!inf?", utils.floatToStr(1e37f));
        Assert.Equal("0.50", utils.in1000ToStr(0.5f, false));
        // A value this close to a whole number prints without decimals.
        Assert.Equal("3", utils.in1000ToStr(3.0004f, false));
        Assert.Equal("12.50", utils.in1000ToStr(12.5f, false));
    }
}
