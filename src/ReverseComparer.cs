using System.Collections;

/// <summary>
/// Sorts in descending order.
/// </summary>
public class ReverseComparer : IComparer {
	public int Compare(object x, object y) {
		return Comparer.Default.Compare(y, x);
	}
}
