// The interlock condition and threshold codes that MNetInterlockOperationModel reads and writes.
// The checkout lacks this class; the same codes are hidden text in the twin InterlockOperationModel
// (tv accessors), so they are not in the checkout: each constant holds only its own name, a marker
// that no command contains (the callers switch on them, so they must be distinct constants).
namespace Selvaro.Framework.CommunicationEngine.Mnet
{
    public static class Mu103
    {
        public const string InterlockConditionCodeErrorStart = nameof(InterlockConditionCodeErrorStart);
        public const string InterlockConditionCodeErrorStop = nameof(InterlockConditionCodeErrorStop);
        public const string InterlockConditionCodeGeLower = nameof(InterlockConditionCodeGeLower);
        public const string InterlockConditionCodeGeUpper = nameof(InterlockConditionCodeGeUpper);
        public const string InterlockConditionCodeGtLower = nameof(InterlockConditionCodeGtLower);
        public const string InterlockConditionCodeGtUpper = nameof(InterlockConditionCodeGtUpper);
        public const string InterlockConditionCodeLeLower = nameof(InterlockConditionCodeLeLower);
        public const string InterlockConditionCodeLeLowerLeUpper = nameof(InterlockConditionCodeLeLowerLeUpper);
        public const string InterlockConditionCodeLeLowerLtUpper = nameof(InterlockConditionCodeLeLowerLtUpper);
        public const string InterlockConditionCodeLeUpper = nameof(InterlockConditionCodeLeUpper);
        public const string InterlockConditionCodeLtLower = nameof(InterlockConditionCodeLtLower);
        public const string InterlockConditionCodeLtLowerLeUpper = nameof(InterlockConditionCodeLtLowerLeUpper);
        public const string InterlockConditionCodeLtLowerLtUpper = nameof(InterlockConditionCodeLtLowerLtUpper);
        public const string InterlockConditionCodeLtUpper = nameof(InterlockConditionCodeLtUpper);
        public const string InterlockConditionCodeRunStart = nameof(InterlockConditionCodeRunStart);
        public const string InterlockConditionCodeRunStop = nameof(InterlockConditionCodeRunStop);
        public const string ThresholdCodeDetection = nameof(ThresholdCodeDetection);
        public const string ThresholdCodeNone = nameof(ThresholdCodeNone);
        public const string ThresholdFlgCodeCancellation = nameof(ThresholdFlgCodeCancellation);
        public const string ThresholdFlgCodeDetection = nameof(ThresholdFlgCodeDetection);
        public const string ThresholdFlgCodeManual = nameof(ThresholdFlgCodeManual);
        public const string ThresholdFlgCodeNone = nameof(ThresholdFlgCodeNone);
        public const string ThresholdFlgCodeUnused = nameof(ThresholdFlgCodeUnused);
    }
}
