// Hidden-string holder that the checkout lacks (its byte table is not in the checkout).
// Declared with the members and types its callers need and without any text: every accessor
// throws HiddenStringException, so a job that needs one of these strings stops there.
namespace DataAnalysisSupport.Forms
{
    internal static class StringTable
    {
        internal static string GetTextAt10240Len40() { throw new HiddenStringException("StringTable.GetTextAt10240Len40"); }

        internal static string GetTextAt10388Len48() { throw new HiddenStringException("StringTable.GetTextAt10388Len48"); }

        internal static string GetTextAt10714Len60() { throw new HiddenStringException("StringTable.GetTextAt10714Len60"); }

        internal static string GetTextAt116Len16() { throw new HiddenStringException("StringTable.GetTextAt116Len16"); }

        internal static string GetTextAt156Len56() { throw new HiddenStringException("StringTable.GetTextAt156Len56"); }

        internal static string GetTextAt1602Len48() { throw new HiddenStringException("StringTable.GetTextAt1602Len48"); }

        internal static string GetTextAt1650Len20() { throw new HiddenStringException("StringTable.GetTextAt1650Len20"); }

        internal static string GetTextAt1650Len30() { throw new HiddenStringException("StringTable.GetTextAt1650Len30"); }

        internal static string GetTextAt16Len8() { throw new HiddenStringException("StringTable.GetTextAt16Len8"); }

        internal static string GetTextAt1906Len18() { throw new HiddenStringException("StringTable.GetTextAt1906Len18"); }

        internal static string GetTextAt2398Len28() { throw new HiddenStringException("StringTable.GetTextAt2398Len28"); }

        internal static string GetTextAt2426Len38() { throw new HiddenStringException("StringTable.GetTextAt2426Len38"); }

        internal static string GetTextAt2464Len22() { throw new HiddenStringException("StringTable.GetTextAt2464Len22"); }

        internal static string GetTextAt2510Len22() { throw new HiddenStringException("StringTable.GetTextAt2510Len22"); }

        internal static string GetTextAt2750Len30() { throw new HiddenStringException("StringTable.GetTextAt2750Len30"); }

        internal static string GetTextAt2948Len40() { throw new HiddenStringException("StringTable.GetTextAt2948Len40"); }

        internal static string GetTextAt3070Len6() { throw new HiddenStringException("StringTable.GetTextAt3070Len6"); }

        internal static string GetTextAt3132Len36() { throw new HiddenStringException("StringTable.GetTextAt3132Len36"); }

        internal static string GetTextAt3276Len40() { throw new HiddenStringException("StringTable.GetTextAt3276Len40"); }

        internal static string GetTextAt3466Len12() { throw new HiddenStringException("StringTable.GetTextAt3466Len12"); }

        internal static string GetTextAt3532Len42() { throw new HiddenStringException("StringTable.GetTextAt3532Len42"); }

        internal static string GetTextAt3670Len18() { throw new HiddenStringException("StringTable.GetTextAt3670Len18"); }

        internal static string GetTextAt368Len22() { throw new HiddenStringException("StringTable.GetTextAt368Len22"); }

        internal static string GetTextAt3696Len36() { throw new HiddenStringException("StringTable.GetTextAt3696Len36"); }

        internal static string GetTextAt3740Len12() { throw new HiddenStringException("StringTable.GetTextAt3740Len12"); }

        internal static string GetTextAt4330Len12() { throw new HiddenStringException("StringTable.GetTextAt4330Len12"); }

        internal static string GetTextAt4358Len38() { throw new HiddenStringException("StringTable.GetTextAt4358Len38"); }

        internal static string GetTextAt4410Len36() { throw new HiddenStringException("StringTable.GetTextAt4410Len36"); }

        internal static string GetTextAt4490Len38() { throw new HiddenStringException("StringTable.GetTextAt4490Len38"); }

        internal static string GetTextAt464Len8() { throw new HiddenStringException("StringTable.GetTextAt464Len8"); }

        internal static string GetTextAt4702Len34() { throw new HiddenStringException("StringTable.GetTextAt4702Len34"); }

        internal static string GetTextAt5358Len30() { throw new HiddenStringException("StringTable.GetTextAt5358Len30"); }

        internal static string GetTextAt5438Len36() { throw new HiddenStringException("StringTable.GetTextAt5438Len36"); }

        internal static string GetTextAt5474Len28() { throw new HiddenStringException("StringTable.GetTextAt5474Len28"); }

        internal static string GetTextAt5536Len12() { throw new HiddenStringException("StringTable.GetTextAt5536Len12"); }

        internal static string GetTextAt5634Len36() { throw new HiddenStringException("StringTable.GetTextAt5634Len36"); }

        internal static string GetTextAt5742Len24() { throw new HiddenStringException("StringTable.GetTextAt5742Len24"); }

        internal static string GetTextAt5766Len16() { throw new HiddenStringException("StringTable.GetTextAt5766Len16"); }

        internal static string GetTextAt5836Len30() { throw new HiddenStringException("StringTable.GetTextAt5836Len30"); }

        internal static string GetTextAt6328Len12() { throw new HiddenStringException("StringTable.GetTextAt6328Len12"); }

        internal static string GetTextAt6364Len36() { throw new HiddenStringException("StringTable.GetTextAt6364Len36"); }

        internal static string GetTextAt6514Len52() { throw new HiddenStringException("StringTable.GetTextAt6514Len52"); }

        internal static string GetTextAt6712Len30() { throw new HiddenStringException("StringTable.GetTextAt6712Len30"); }

        internal static string GetTextAt6742Len32() { throw new HiddenStringException("StringTable.GetTextAt6742Len32"); }

        internal static string GetTextAt6898Len30() { throw new HiddenStringException("StringTable.GetTextAt6898Len30"); }

        internal static string GetTextAt7184Len44() { throw new HiddenStringException("StringTable.GetTextAt7184Len44"); }

        internal static string GetTextAt7184Len56() { throw new HiddenStringException("StringTable.GetTextAt7184Len56"); }

        internal static string GetTextAt7240Len30() { throw new HiddenStringException("StringTable.GetTextAt7240Len30"); }

        internal static string GetTextAt7580Len30() { throw new HiddenStringException("StringTable.GetTextAt7580Len30"); }

        internal static string GetTextAt7826Len12() { throw new HiddenStringException("StringTable.GetTextAt7826Len12"); }

        internal static string GetTextAt7992Len40() { throw new HiddenStringException("StringTable.GetTextAt7992Len40"); }

        internal static string GetTextAt8086Len50() { throw new HiddenStringException("StringTable.GetTextAt8086Len50"); }

        internal static string GetTextAt8434Len26() { throw new HiddenStringException("StringTable.GetTextAt8434Len26"); }

        internal static string GetTextAt8510Len24() { throw new HiddenStringException("StringTable.GetTextAt8510Len24"); }

        internal static string GetTextAt8586Len24() { throw new HiddenStringException("StringTable.GetTextAt8586Len24"); }

        internal static string GetTextAt8702Len46() { throw new HiddenStringException("StringTable.GetTextAt8702Len46"); }

        internal static string GetTextAt8748Len58() { throw new HiddenStringException("StringTable.GetTextAt8748Len58"); }

        internal static string GetTextAt8910Len26() { throw new HiddenStringException("StringTable.GetTextAt8910Len26"); }

        internal static string GetTextAt9004Len10() { throw new HiddenStringException("StringTable.GetTextAt9004Len10"); }

        internal static string GetTextAt9100Len26() { throw new HiddenStringException("StringTable.GetTextAt9100Len26"); }

        internal static string GetTextAt9260Len16() { throw new HiddenStringException("StringTable.GetTextAt9260Len16"); }

        internal static string GetTextAt9298Len36() { throw new HiddenStringException("StringTable.GetTextAt9298Len36"); }

        internal static string GetTextAt9334Len30() { throw new HiddenStringException("StringTable.GetTextAt9334Len30"); }

        internal static string GetTextAt9390Len24() { throw new HiddenStringException("StringTable.GetTextAt9390Len24"); }

        internal static string GetTextAt9698Len30() { throw new HiddenStringException("StringTable.GetTextAt9698Len30"); }

        internal static string GetTextAt9924Len50() { throw new HiddenStringException("StringTable.GetTextAt9924Len50"); }

    }
}
