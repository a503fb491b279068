/*
 * Records a connection point node at a depth on a named branch.
 */
using Dml;

namespace O4W.DmlToOlga
{
	class ConnectionPointDefinition
	{
		internal double Depth { get; set; }

		internal Node ConnectionPointNode { get; set; }

		internal string OriginalBranchLabel { get; set; }

		internal bool HasBeenAddedToCmdBuilderList { get; set; }

		/// <summary>
		/// Matches when Depth lies within depth plus or minus hitMargin, bounds included, and the
		/// branch labels are equal. For example, Depth 100, depth 99.5 and margin 1 match.
		/// </summary>
		internal bool Match(double depth, double hitMargin, string originalBranchLabel)
		{
			return Scientific.IsLessEqual(Depth, depth + hitMargin) &&
			       Scientific.IsGreaterEqual(Depth, depth - hitMargin) && OriginalBranchLabel == originalBranchLabel;
		}
	}
}
