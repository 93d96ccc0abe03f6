using System;

using System.Collections;


namespace JalriVia
{
	/// <summary>
	/// Implements the logical string comparison algorithm to sort 
	/// letters, numbers, and mixtures of the two so that humans 
	/// can intuitively understand the order of things.
	/// </summary>
    public sealed class StringLogicalComparer : IComparer
	{
		/// <summary>
		/// No instances are created outside this class. Use Default or the static Compare.
		/// </summary>
		private StringLogicalComparer() { }

		/// <summary>
		/// Gets the shared comparer instance.
		/// </summary>
		public static IComparer Default
		{
			get { return _default; }
		}

		private static readonly IComparer _default = new StringLogicalComparer();


		/// <summary>
		/// Compare two IComparable instances. They should both be strings 
		/// but this not a requirement, if not both strings the default object
		/// `CompareTo' method will be called.
		/// </summary>
		/// <exception cref="ArgumentException">
		/// When either variable is not IComparable, or they are
		/// of different types.
		/// </exception>
		public int Compare(object x, object y)
		{
			// Nulls sort before everything else. Non-string pairs fall back to Comparer.Default.
			if (x == null && y == null) 
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;

			if (x is string && y is string)
				return StringLogicalComparer.Compare((string)x , (string)y);

			return Comparer.Default.Compare(x, y);
		}

		/// <summary>
		/// Compares two strings using the logical ordering. 
		/// </summary>
		public static int Compare(string s1, string s2)
		{
			// Null and empty strings are treated alike and sort first.
			if (s1 == null || s1.Length == 0)
			{
				if (s2 == null || s2.Length == 0)
					return 0;
				return -1;
			}
			if (s2 == null || s2.Length == 0)
				return 1;

			int s1Length = s1.Length;
			int s2Length = s2.Length;
			bool char1, char2;

			// A string starting with a non-alphanumeric char sorts first.
			char1 = char.IsLetterOrDigit(s1[0]);
			char2 = char.IsLetterOrDigit(s2[0]);
			// Only the first character is checked for this rule, e.g. "_x" sorts before "a".
			if (char1 && !char2)
				return 1;
			if (!char1 && char2)
				return -1;

			char c1, c2;
			int i1 = 0, i2 = 0;
			int result;
			// Walks both strings in step. A digit sorts before a non-digit, e.g. "1" before "a".
			do
			{
				c1 = s1[i1];
				c2 = s2[i2];

				char1 = char.IsDigit(c1);
				char2 = char.IsDigit(c2);
				// Letters compare by their upper-case code, so "a" equals "A". Other symbols
				// compare by raw code, and a letter sorts after a symbol.
				if (!char1 && !char2)
				{
					if (c1 != c2)
					{
						bool isChar1_Letter = char.IsLetter(c1);
						bool isChar2_Letter = char.IsLetter(c2);

						if (isChar1_Letter && isChar2_Letter)
						{
							c1 = char.ToUpper(c1);
							c2 = char.ToUpper(c2);

							if ((result = c1 - c2) != 0)
								return result;
						}
						else if (!isChar1_Letter && !isChar2_Letter)
						{
							if ((result = c1 - c2) != 0)
								return result;
						}
						// One of them is a letter, and one is not. 
						else
						{
							if (isChar1_Letter) 
								return 1;
							if (isChar2_Letter) 
								return -1;
						}
					}
				}
				else if (char1 && char2)
				{
					// CompareNumbers moves i1 and i2 to the last digit of each run, so the
					// increments below step past the whole number.
					if ((result = StringLogicalComparer.CompareNumbers(s1, s1Length, ref i1, 
						s2, s2Length, ref i2)) != 0)
						return result;
				}
				else if (char1)
					return -1;
				else if (char2)
					return 1;

				i1++; 
				i2++;

				// If one string ends while everything so far matched, the shorter sorts first,
				// e.g. "ab" before "abc".
				if (i1 >= s1Length)
				{
					if (i2 >= s2Length)
						return 0;
					return -1;
				}
				else if (i2 >= s2Length)
				{
					return 1;
				}
			}
			while (i2 < s2Length);

			return 1;
		}

		/// <summary>
		/// Called from Compare when both characters are numerals, 
		/// which is especially trickier than you would at first imagine due to 
		/// the totally flexible amount of leading zeros and the need to go through 
		/// the numbers character-by-character. 
		/// </summary>
		private static int CompareNumbers(string s1, int s1Length, ref int i1, 
			string s2, int s2Length, ref int i2)
		{
			int nz1 = i1, nz2 = i2;
			int end1 = i1, end2 = i2;

			StringLogicalComparer.ScanNumber(s1, s1Length, i1, out nz1, out end1);
			StringLogicalComparer.ScanNumber(s2, s2Length, i2, out nz2, out end2);
			int start1 = i1; i1 = end1 - 1;
			int start2 = i2; i2 = end2 - 1;

			// nzLength holds the second run's significant length and zeroLength the first run's.
			// Both are reused below for total lengths. The run with more significant digits is
			// larger, e.g. "9" before "10". Equal-length runs compare digit by digit, and on a tie
			// the run with more leading zeros sorts first, e.g. "007" before "07".
			int nzLength = end2 - nz2;
			int zeroLength = end1 - nz1;

			if (nzLength == zeroLength)
			{
				int result;
				int j1 = nz1;
				int j2 = nz2;
				while (j1 <= i1)
				{
					result = s1[j1] - s2[j2];
					if (result != 0)
						return result;
					j1++; j2++;
				}
				nzLength = end1 - start1;
				zeroLength = end2 - start2;
				if (nzLength == zeroLength) 
					return 0;
			}

			if (nzLength > zeroLength)
				return -1;
			return 1;
		}

		/// <summary>
		/// nzStart is set to the first non-'0' and end to one past the last digit. For "0042x" from
		/// 0 this gives nzStart 2 and end 4. For "00", nzStart equals end.
		/// </summary>
		private static void ScanNumber(string s, int length, int start, out int nzStart, out int end)
		{
			nzStart = start;
			end = start;
			bool countZeros = true;
			char c = s[end];
			do 
			{
				if (countZeros)
				{
					if ('0' == c)
						nzStart++;
					else 
						countZeros = false;
				}
				end++;
				if (end >= length) 
					break;
				c = s[end];
			}
			while (char.IsDigit(c));
		}
	}
}
