/*
 * Splits an identifier into word-like lexems made of letters, skipping every non-letter and
 * breaking where a lowercase letter is followed by an uppercase one. Call GetLexem repeatedly
 * while EndOfText is false; calling it at the end reads past the string and throws.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Devart.DbForge.DbObjects
{
  public class NameLexer
  {
    private string _name;
    private int _currentPos;

    #region Constructors
    [MethodImpl(MethodImplOptions.NoInlining)]
    public NameLexer(string name)
    {
      _name = name;
      _currentPos = 0;
      NotLetter();
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public string GetLexem()
    {
      StringBuilder lexem = new StringBuilder();
      bool end;
      do
        lexem.Append(SaveCurrent(out end));
      while (!end && !EndOfText);
      return lexem.ToString();
    }

    #region Properties
    public bool EndOfText
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get {
        return _currentPos == _name.Length;
      }
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    private char SaveCurrent(out bool end)
    {
      // Example: "firstName_ID" yields "first", "Name" and "ID". An uppercase run stays joined to
      // what follows, so "ABCdef" is one lexem.
      end = ((_currentPos == _name.Length - 1) || !char.IsLetter(_name, _currentPos + 1)
              || (char.IsLower(_name, _currentPos) && char.IsUpper(_name, _currentPos + 1)));
      char result = _name[_currentPos];
      _currentPos++;
      NotLetter();
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void NotLetter()
    {
      while (_currentPos < _name.Length && !char.IsLetter(_name, _currentPos))
        _currentPos++;
    }
  }
}
