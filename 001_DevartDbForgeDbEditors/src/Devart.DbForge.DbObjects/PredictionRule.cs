/*
 * Describes lexems with flags marking them as the first or last one in a name, plus rules that
 * match them. A rule covers a lexem when the text matches ignoring case and the lexem has every
 * position flag the rule sets; an unset rule flag matches any position. Rules also carry a
 * priority. Both types convert implicitly from a string to a value with no flags, and rules made
 * that way get priority 0.
 */
using System;
using System.Runtime.CompilerServices;

namespace Devart.DbForge.DbObjects
{
  public struct LexemInfo
  {
    public string Lexem;
    public bool IsFirst;
    public bool IsLast;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public LexemInfo(string lexem, bool isFirst = false, bool isLast = false)
    {
      Lexem = lexem;
      IsFirst = isFirst;
      IsLast = isLast;
    }
    #endregion

    public static readonly LexemInfo Empty = new LexemInfo(string.Empty);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator LexemInfo(string lexem)
    {
      return new LexemInfo(lexem);
    }
  }

  public struct PredictionRule
  {
    private LexemInfo _lexemInfo;
    private int _priority;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public PredictionRule(string lexem, bool isFirst = false, bool isLast = false, int priority = 0)
      : this()
    {
      LexemInfo = new LexemInfo(lexem, isFirst, isLast);
      Priority = priority;
    }
    #endregion

    #region Properties
    public LexemInfo LexemInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _lexemInfo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set {
        _lexemInfo = value;
      }
    }

    public int Priority
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _priority;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set {
        _priority = value;
      }
    }
    #endregion

    /// <summary>
    /// Priority int.MinValue ranks below any real rule, including default rules at 0.
    /// </summary>
    public static readonly PredictionRule Empty = new PredictionRule(string.Empty, false, false, int.MinValue);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static implicit operator PredictionRule(string lexem)
    {
      return new PredictionRule(lexem, isFirst: false, isLast: false, priority: 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Equals(object obj)
    {
      // Value-type equality compares fields one by one, so two rules are equal only when the lexem
      // text (case-sensitive here), both flags and the priority all match.
      return base.Equals(obj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator ==(PredictionRule x, PredictionRule y)
    {
      return x.Equals(y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator !=(PredictionRule x, PredictionRule y)
    {
      return !x.Equals(y);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Covers(LexemInfo op)
    {
      // Example: the rule ("id", isLast: true) covers "ID" when it is last but not "Id" in the
      // middle; a rule with no flags covers "id" anywhere.
      if (LexemInfo.Lexem.Equals(op.Lexem, StringComparison.OrdinalIgnoreCase)
            && (!LexemInfo.IsFirst || op.IsFirst)
            && (!LexemInfo.IsLast || op.IsLast))
      {
        return true;
      }
      return false;
    }
  }
}
