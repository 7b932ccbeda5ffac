/*
 * Orders refactor items by the dependent object's full name, compared case-insensitively under the
 * current culture, and then by the top and left of each item's text span.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Devart.DbForge
{
	internal class DependentItemsComparer : IComparer<IDbObjectRefactorItem>
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(IDbObjectRefactorItem a, IDbObjectRefactorItem b)
		{
			int result = string.Compare(a.DependentObject.FullName,b.DependentObject.FullName, StringComparison.CurrentCultureIgnoreCase);
			if (result != 0)
				return result;

            // When two items share an object name, they fall back to position: top to bottom, then
            // left to right.
            if (a.Address.TextSpan.Top < b.Address.TextSpan.Top)
				return -1;

            if (a.Address.TextSpan.Top > b.Address.TextSpan.Top)
				return 1;

            if (a.Address.TextSpan.Left < b.Address.TextSpan.Left)
				return -1;

            if (a.Address.TextSpan.Left > b.Address.TextSpan.Left)
				return 1;

			return 0;
		}
	}
}
