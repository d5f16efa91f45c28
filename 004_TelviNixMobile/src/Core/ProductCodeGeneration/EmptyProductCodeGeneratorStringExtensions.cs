using System.Collections.Generic;

namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
  public static class EmptyProductCodeGeneratorStringExtensions
  {
    /// <summary>
    /// Returns the text between each occurrence of the two markers, in order. A null source gives
    /// an empty list.
    /// </summary>
    public static IEnumerable<string> Between(this string source, string first, string second)
    {
      var matches = new List<string>();
      if (source == null)
      {
        return matches;
      }

      var firstPosition = -1;
      int secondPosition;

      do
      {
        var temp = firstPosition + 1;
        // When first is missing, IndexOf gives -1, so the position becomes first.Length - 1. That
        // value is positive for markers longer than two characters, so the test below does not
        // stop on it.
        firstPosition = source.IndexOf(first, temp) + first.Length;
        // The search for second starts from the same point as the search for first, not after the
        // first match.
        secondPosition = source.IndexOf(second, temp);

        if (firstPosition > 0 && secondPosition > 0)
        {
          matches.Add(source.Substring(firstPosition, secondPosition - firstPosition));
        }
      } while (firstPosition > 0 && secondPosition > 0);

      return matches;
    }

    public static string After(this string source, string firstPart)
    {
      if (string.IsNullOrEmpty(source))
      {
        return string.Empty;
      }

      // When firstPart is absent, IndexOf gives -1 and the substring starts at firstPart.Length -
      // 1.
      var afterIndex = source.IndexOf(firstPart) + firstPart.Length;
      return source.Substring(afterIndex);
    }
  }
}
