using System;
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Accepts 0–9 only. Returning (char)0 rejects the character.
    /// </summary>
    [Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function which returns the value of the accepted character.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Check for valid characters and if found insert them at the caret position and increment the caret position.
            if (ch >= '0' && ch <= '9')
            {
                text = text.Insert(pos, ch.ToString());
                pos += 1;

                return ch;
            }

            return (char)0;
        }
    }
}
