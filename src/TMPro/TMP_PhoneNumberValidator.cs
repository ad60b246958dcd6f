/*
 * Accepts only ASCII digits and builds a North American phone number layout such as "(555)
 * 123-4567" one digit at a time. The incoming caret is ignored. The digit is placed according to
 * the current text length, and the punctuation that belongs before or after it is added. The
 * returned caret position comes from the last loop pass.
 */
using System;
using UnityEngine;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function which returns the value of the accepted character.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // 48 to 57 are the codes of '0' to '9'. Returning char 0 rejects the character and
            // leaves text unchanged.
            if (ch < 48 || ch > 57)
                return (char)0;

            // The length is captured before the loop, so appending inside the loop does not add
            // extra passes.
            int length = text.Length;
            // Every pass overwrites pos, but text is appended only on the pass where i equals the
            // original length. For example, "(555" has length 4, so the pass with i = 4 appends ")
            // 6" and leaves pos at 7.
            for (int i = 0; i < length + 1; i++)
            {
                // At length 14 or more no case matches the final pass, so pos stays at 14, nothing
                // is appended, and ch is still returned.
                switch (i)
                {
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                           text += ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
