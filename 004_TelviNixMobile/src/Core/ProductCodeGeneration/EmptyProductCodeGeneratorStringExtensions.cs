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
        // When first is missing, IndexOf gives -1 and the position stays -1, so the test below
        // stops on it.
        var firstIndex = source.IndexOf(first, firstPosition + 1);
        firstPosition = firstIndex < 0 ? -1 : firstIndex + first.Length;
        // The search for second starts after the first match.
        secondPosition = firstIndex < 0 ? -1 : source.IndexOf(second, firstPosition);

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

      // When firstPart is absent, IndexOf gives -1 and the result is empty.
      var afterIndex = source.IndexOf(firstPart);
      return afterIndex < 0 ? string.Empty : source.Substring(afterIndex + firstPart.Length);
    }
  }
}
