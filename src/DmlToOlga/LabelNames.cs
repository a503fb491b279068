/*
 * Builds the text labels for objects made from well data. Each Decorated method joins a caller
 * prefix, underscore-separated fixed tokens and measured depths. The depths are converted to the
 * client's length unit and carry the unit symbol. RegularizedLabel turns double quotes into "in",
 * replaces a few other characters with a question mark and trims the result. NextLabel and
 * NextUniqueLabel make a label unique by adding or incrementing a trailing "(n)" counter, which
 * the private OriginalLabel parses and strips.
 */
using System.Linq;
using UnitConversion;

namespace O4W.DmlToOlga
{
    /// <summary>
    /// contains static methods used to generate names of O4W objects and check correctness
    /// should be one of the first things in the case of refactoring as it 
    /// is only names of objects and OLGA doesn't care how these names are named.
    /// </summary>
    internal static class LabelNames
    {
        internal const string AnnulusLabel = "Annulus";
        internal const string Underline = "_";
        internal const string AnnulusLabelPostFix = Underline + AnnulusLabel;
        internal const string DefaultLabel = "Label";
        internal const char DoubleQuote = '\"';
        internal const string FirstPostFix = "(1)";
        internal const string Inch = "in";
        internal const char LeftParenthesis = '(';
        internal const string OtherSpecialCharacters = "\',!";
        internal const string PipeLabelPreFix = "Pipe_";
        internal const char QuestionMark = '?';
        internal const char RightParenthesis = ')';
        internal const string ThermalAnnulusLabel = "AnnulusDef";
        internal const string ThermalAnnulusLabelPostFix = Underline + ThermalAnnulusLabel;
        internal const string TubingLabel = "Tubing";
        internal const string TubingLabelPostFix = Underline + TubingLabel;
        internal const string WellBottomLabel = "Wellbore";
        internal const string ControllerLabelPrefix = "CONTR-";
        internal const string InternalNodeLabel = "TI";
        internal const string FromLabel = "From";
        internal const string ToLabel = "To";
        internal const string TopLabel = "Top";
        internal const string TubingTopNodeLabel = "TH";
        internal const string AnnulusTopNodeLabel = "CH";
        internal const string WellBottomNodeLabel = "BH";
        internal const string BottomLabel = "Bottom";
        internal const string MdLabel = "MD";
        internal const string WellBottomLabelPostFix = Underline + WellBottomLabel;
        internal const string DrillingFluidLabelPrefix = "DrillingFluid_"; 
        internal const string FeedLabelPrefix = "Feed_"; 

        #region Public methods

        /// <summary>
        /// The order matters: quotes become "in" first, then the other characters are replaced, and
        /// trimming comes last. For example, "  3\" tube, A " becomes "3in tube? A".
        /// </summary>
        internal static string RegularizedLabel(this string label)
        {
            label = label.ReplaceDoubleQuoteByInch();
            label = label.ReplaceOtherSpecialCharactersByQuestionMark();
            label = label.Trim();
            return label;
        }

        /// <summary>
        /// For example, well "W1" and equipment "V2" give "W1_CONTR-V2".
        /// </summary>
        internal static string DecoratedControllerLabelInWell(this string equipmentLabel, string wellLabel)
        {
            return wellLabel + Underline + ControllerLabelPrefix + equipmentLabel;
        }

        /// <summary>
        /// Both depths go through ConvertMdToClientWithUnit, so the result reads
        /// "Pipe_&lt;def&gt;_&lt;id&gt;_MD_From&lt;depth&gt;&lt;unit&gt;_To&lt;depth&gt;&lt;unit&gt;".
        /// </summary>
        internal static string DecoratedPipeLabel
            (this string sectionDefLabel, IUnitHandler unitHandler, int idPipe, double mdFrom, double mdTo)
        {
            return PipeLabelPreFix + sectionDefLabel + Underline + idPipe + Underline + MdLabel + Underline + FromLabel +
                   unitHandler.ConvertMdToClientWithUnit(mdFrom) + Underline + ToLabel + unitHandler.ConvertMdToClientWithUnit(mdTo);
        }

        /// <summary>
        /// For example, prefix "P" at a depth shown as 1500 gives "P_TI_MD_1500&lt;unit&gt;".
        /// </summary>
        internal static string DecoratedInternalNodeLabel(this IUnitHandler unitHandler, double md, string preFix)
        {
            return preFix + Underline + InternalNodeLabel + Underline + MdLabel + Underline + unitHandler.ConvertMdToClientWithUnit(md);
        }

        /// <summary>
        /// The tubing number is added only when there are several tubings, and it is one-based.
        /// Index 0 gives "TH1", while a single tubing gives plain "TH".
        /// </summary>
        internal static string DecoratedTubingTopNodeLabel
            (this IUnitHandler unitHandler, bool hasMultipleTubings, int tubingIndex, double md, string preFix)
        {
            return preFix + Underline + TubingTopNodeLabel + (hasMultipleTubings ? (tubingIndex + 1).ToString() : "") + Underline +
                   MdLabel + Underline + unitHandler.ConvertMdToClientWithUnit(md);
        }

        internal static string DecoratedAnnulusTopNodeLabel(this IUnitHandler unitHandler, double md, string preFix)
        {
            return preFix + Underline + AnnulusTopNodeLabel + Underline + MdLabel + Underline + unitHandler.ConvertMdToClientWithUnit(md);
        }

        internal static string DecoratedWellBottomNodeLabel(this IUnitHandler unitHandler, double md, string preFix)
        {
            return preFix + Underline + WellBottomNodeLabel + Underline + MdLabel + Underline + unitHandler.ConvertMdToClientWithUnit(md);
        }

        /// <summary>
        /// Uses the same From/To depth pattern as the pipe label, but with the caller's prefix
        /// first.
        /// </summary>
        internal static string DecoratedThermalAnnulusLabel(this IUnitHandler unitHandler, double mdFrom, double mdTo, string preFix)
        {
            return preFix + Underline + ThermalAnnulusLabel + Underline + MdLabel + Underline + FromLabel + unitHandler.ConvertMdToClientWithUnit(mdFrom)
                        + Underline + ToLabel + unitHandler.ConvertMdToClientWithUnit(mdTo);
        }

        /// <summary>
        /// Only the label is regularized, and this happens before the prefix is attached, so the
        /// prefix text is used as given.
        /// </summary>
        internal static string DecoratedLabelByPreFix(this string label, string preFix)
        {
            label = label.RegularizedLabel();
            return preFix + Underline + label;
        }

        internal static string DecoratedDrillingFluidLabel(this string drillingFluid, string prefix)
        {
            return prefix + Underline + DrillingFluidLabelPrefix + drillingFluid; 
        }

        /// <summary>
        /// Gives "&lt;prefix&gt;_Feed_&lt;label&gt;".
        /// </summary>
        internal static string DecoratedFeedLabel(this string drillingFluid, string prefix)
        {
            return prefix + Underline + FeedLabelPrefix + drillingFluid;
        }

        /// <summary>
        /// Null or empty input gives "Label". A label without a parsable trailing "(n)" gets "(1)"
        /// added, and otherwise the counter goes up by one. For example, "Pipe" becomes "Pipe(1)"
        /// and "Pipe(1)" becomes "Pipe(2)".
        /// </summary>
        internal static string NextLabel(this string label)
        {
            if (string.IsNullOrEmpty(label)) return DefaultLabel;
            int? numberInBetweenParenthesis;
            var originalLabel = label.OriginalLabel(out numberInBetweenParenthesis);
            return numberInBetweenParenthesis == null ? label + FirstPostFix : originalLabel + LeftParenthesis + (numberInBetweenParenthesis + 1)
                        + RightParenthesis;
        }

        /// <summary>
        /// Loops until the candidate is non-empty and not in the list. An empty start goes "Label",
        /// then "Label(1)", "Label(2)" and so on. The list is only read, so the caller must add the
        /// result to keep later calls unique.
        /// </summary>
        internal static string NextUniqueLabel
            (this System.Collections.Generic.IList<string> labels, string label)
        {
            var nextUniqueLabel = label;
            while (string.IsNullOrEmpty(nextUniqueLabel) || labels.Contains(nextUniqueLabel))
            {
                nextUniqueLabel = nextUniqueLabel.NextLabel();
            }
            return nextUniqueLabel;
        }

        /// <summary>
        /// Discards the parsed counter and returns the label without any trailing "(n)".
        /// </summary>
        internal static string OriginalLabel(this string label)
        {
            int? numberBetweenParenthesis;
            return label.OriginalLabel(out numberBetweenParenthesis);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// A label is split only if it ends in ")" and the text after its last "(" parses as an
        /// int. "A(3)" gives "A" and 3. "A(x)", "A)" and "()" come back unchanged with a null
        /// counter. The substring length Length - index - 2 leaves out both parentheses: for "A(3)"
        /// it is 4 - 1 - 2 = 1.
        /// </summary>
        private static string OriginalLabel(this string label, out int? numberBetweenParenthesis)
        {
            numberBetweenParenthesis = null;
            if (string.IsNullOrEmpty(label)) return label;
            if (label.Last() != RightParenthesis) return label;
            int indexLeftParenthesis = label.LastIndexOf(LeftParenthesis);
            if (indexLeftParenthesis == -1) return label;
            int number;
            if (int.TryParse(label.Substring(indexLeftParenthesis + 1, label.Length - indexLeftParenthesis - 2), out number))
            {
                numberBetweenParenthesis = number;
                return label.Substring(0, indexLeftParenthesis);
            }
            return label;
        }

        private static string ReplaceDoubleQuoteByInch(this string label)
        {
            return label.Replace(DoubleQuote.ToString(), Inch);
        }

        private static string ReplaceOtherSpecialCharactersByQuestionMark(this string label)
        {
            // Applies each character of OtherSpecialCharacters in turn, so apostrophes, commas and
            // exclamation marks all become '?'.
            return OtherSpecialCharacters.Aggregate(label, (current, ch) => current.Replace(ch, QuestionMark));
        }

        private static string ConvertMdToClient(this IUnitHandler unitHandler, double md)
        {
            // "G6" keeps at most six significant digits. For example, 1234.5678 becomes "1234.57"
            // and 1234567 becomes "1.23457E+06".
            return unitHandler.ConvertToClient(O4WConversionToken.LengthUnitToken, md).ToString("G6");
        }

        private static string ConvertMdToClientWithUnit(this IUnitHandler unitHandler, double md)
        {
            // The number and the unit symbol are joined with no separator.
            return unitHandler.ConvertMdToClient(md) + unitHandler.GetSelectedUnit(O4WConversionToken.LengthUnitToken);
        }

        #endregion
    }
}
