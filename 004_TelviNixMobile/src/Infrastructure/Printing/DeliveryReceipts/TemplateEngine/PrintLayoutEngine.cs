using System.Linq;
using System.Collections.Generic;
using System;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public class PrintLayoutEngine
    {
        private readonly char[] breakableChars = new[] {' ', ',', '\t', '-'}; //these characters can cause a line break
        private readonly TemplateTagTypes[] breakingTagTypes = new[] { TemplateTagTypes.Cr }; // supported breaking tag types
        private int currentLineIndex = 0; //this is our intermediary line count for working out header/footers and alike
        private int logoHeightInLines = 0;
        private TemplateDocument currentDocument;
        public IEnumerable<PrintableLine> GetPrintableLines(TemplateDocument document, bool hasValidPrintLogo, int lineHeight, bool textOnly)
        {
            currentDocument = document;

            if (currentDocument.LinesPerPage < 0)
            {
                throw new ArgumentException("Document lines per page must be 0 or greater.", "linesPerPage");
            }
            var allLines = new List<PrintableLine>(); //this is what's eventually returned

            //We want line feeds around logos, so we don't have to think about the line feeding
            SurroundTagWithLineBreak(document.Header, TemplateTagTypes.Logo);
            SurroundTagWithLineBreak(document.Footer, TemplateTagTypes.Logo);
            SurroundTagWithLineBreak(document.Body, TemplateTagTypes.Signature);

            //Parse the header/footer/unbounded body into lines
            var headerLines = new List<PrintableLine>(
                SplitOnTagTypes(document.Header, breakingTagTypes)
                .SelectMany(GetFormattedLines));

            var footerLines = new List<PrintableLine>(
                SplitOnTagTypes(document.Footer, breakingTagTypes)
                .SelectMany(GetFormattedLines));

            var unboundedBodyLines = new List<PrintableLine>(
                SplitOnTagTypes(document.Body, breakingTagTypes)
                .SelectMany(GetFormattedLines));


            //start putting together the actual printout
            //The first page starts with the header lines
            allLines.AddRange(Clone(headerLines));
            // Reverse linefeeds move the print head back up, so they subtract from the used line
            // count. Five header lines, one of which reverses 2, leave the index at 3.
            currentLineIndex = allLines.Count - allLines.Sum(x => x.ReverseLinefeeds);

            //Compute remaining page metrics
            int printedHeaderLinesCount = GetPrintedLineCount(headerLines, hasValidPrintLogo, lineHeight);
            currentLineIndex = printedHeaderLinesCount;
            int printedFooterLinesCount = GetPrintedLineCount(footerLines, hasValidPrintLogo, lineHeight);
            // With a document version this is the version line plus one blank line, so 2. Without
            // one it is 0. Page 0 is used only to count lines, never printed.
            int documentInfoFooterLineCount = GetDocumentInfoFooterLines(0).Sum(x => x.ReverseLinefeeds > 0 ? -x.ReverseLinefeeds : 1);

            int GetLinesRemainingOnPage()
            {
                // A positive LinesInBody takes precedence over LinesPerPage. It caps the lines
                // used after the header, and the footer sizes play no part.
                if (document.LinesInBody > 0) {return document.LinesInBody - (currentLineIndex - printedHeaderLinesCount);}                

                // With LinesPerPage 60, index 10, footer 8 and info footer 2, this leaves 40. It
                // can go negative when the header and footers outgrow the page.
                return currentDocument.LinesPerPage - currentLineIndex - printedFooterLinesCount - documentInfoFooterLineCount;
            }


            //merge the rest of the printable lines from the document body
            var currentPage = 1;
            foreach (var line in unboundedBodyLines)
            {
                const int twoLineFeedsForSignatures = 2;
                var linefeedsForThisContent = textOnly ? 0 : twoLineFeedsForSignatures;
                // When both limits are 0 the document is one unbounded page. No page breaks or
                // filler lines are inserted, and no page number is printed.
                if (currentDocument.LinesPerPage != 0 || currentDocument.LinesInBody != 0)
                {
                    int lineCount = GetLinesRemainingOnPage();
                    // A signature needs two free lines, or none when printing text only. Any other
                    // line needs one.
                    if (lineCount < (line.Signature != null ? linefeedsForThisContent : 1) ) //more linefeeds for signatures
                    {
                        //fill our first page with lines until we hit the footer
                        for (int offset = 0; offset < lineCount; offset++)
                        {
                            allLines.Add(new PrintableLine(string.Empty));
                        }

                        //then add the footer (and page count)
                        allLines.AddRange(Clone(footerLines));
                        allLines.AddRange(GetDocumentInfoFooterLines(currentPage));

                        //and finally a new page and the header
                        if (printedHeaderLinesCount > 0)
                        {
                            // These are fresh clones, so setting the page break flag never marks
                            // the stored header lines or the first page's copy.
                            var headerCopy = Clone(headerLines);
                            headerCopy.First().SendNewPageBeforeContent = true;
                            allLines.AddRange(headerCopy);
                        }
                        else
                        {
                            // Without a header, the body line itself must carry the page break.
                            line.SendNewPageBeforeContent = true;
                        }

                        // The new page already holds the header, so counting resumes after it.
                        currentLineIndex = printedHeaderLinesCount;
                        currentPage += 1;
                    }
                }

                allLines.Add(line);
                // This must match the per-line cost used in the check above, or page breaks drift.
                currentLineIndex += (line.Signature != null ? linefeedsForThisContent : 1) - line.ReverseLinefeeds; //more linefeeds between bottom and signature
            }


            //Since we're building a page for a certain number of rows
            //If we have less content than rows available
            //we add some lines to fill the page
            var linesToPrint = GetLinesRemainingOnPage();

            // A negative or zero remainder adds nothing. This pads the last page so the footer
            // lands at the bottom.
            for (int lineIndex = 0; lineIndex < linesToPrint; lineIndex++)
            {
                allLines.Add(new PrintableLine());
            }


            //The last page end with the footer lines
            allLines.AddRange(footerLines);
            // A page number is printed only when pagination is active.
            allLines.AddRange(GetDocumentInfoFooterLines(currentDocument.LinesPerPage != 0 || currentDocument.LinesInBody != 0 ? (int?)currentPage : null));

            return allLines;
        }

        private int GetPrintedLineCount(List<PrintableLine> lines, bool hasValidPrintLogo, int lineHeight)
        {
            // The starting count is the number of lines minus reverse linefeeds, as for
            // currentLineIndex.
            int printedLines = lines.Count - lines.Sum(x => x.ReverseLinefeeds);

            if (hasValidPrintLogo)
            {
                if (lines.Any(l => l.LogoPrintCommand.HasValue()))
                {
                    // The logo line is already counted once, so only its extra height is added.
                    // logoHeightInLines holds the size of the last logo tag parsed in any section.
                    if (logoHeightInLines > 1)
                    {
                        printedLines += logoHeightInLines - 1;
                    }
                }
            }

            // Each barcode takes its height divided by the line height, rounded up. A height of 50
            // with a line height of 24 takes 3 lines.
            printedLines += 
                lines.Where(l => l.BarcodedText.HasValue())
                .Sum(l => (int)Math.Ceiling((decimal)l.BarcodeHeight / (decimal)lineHeight));

            return printedLines;
        }

        private void SurroundTagWithLineBreak(List<TemplateTag> tags, TemplateTagTypes tagType)
        {
            var lineBreakAdded = false;
            // Each insert shifts indexes, so the scan restarts from the start after every change.
            // It stops once every matching tag has a Cr tag beside it, or sits at an end of the
            // list.
            do
            {
                lineBreakAdded = false;
                for (int tagIndex = 0; tagIndex < tags.Count; tagIndex++)
                {
                    if (tags[tagIndex].TagType == tagType && SurroundOneTagWithLineBreak(tags, tagIndex))
                    {
                        lineBreakAdded = true;
                        break;
                    }
                }
            }
            while (lineBreakAdded);
        }
        
        /// <summary>
        /// This returns true only if a Cr tag was inserted. That keeps the caller's loop finite.
        /// </summary>
        private static bool SurroundOneTagWithLineBreak(List<TemplateTag> tags, int tagIndex)
        {
            var lineBreakAdded = false;

            // The tag after is handled first, so tagIndex still points at the tag when the one
            // before is checked.
            if (tagIndex + 1 < tags.Count && tags[tagIndex + 1].TagType !=  TemplateTagTypes.Cr)
            {
                //add at least one line feed  past the logo.
                tags.Insert(tagIndex + 1, new TemplateTag { TagType = TemplateTagTypes.Cr, Size = 1 });
                lineBreakAdded = true;
            }

            // Inserting at tagIndex pushes the tag one place to the right.
            if (tagIndex > 0 && tags[tagIndex - 1].TagType != TemplateTagTypes.Cr)
            {
                //add at least one line feed before the logo.
                tags.Insert(tagIndex, new TemplateTag { TagType = TemplateTagTypes.Cr, Size = 1 });
                lineBreakAdded = true;
            }

            return lineBreakAdded;
        }

        private List<PrintableLine> Clone(IEnumerable<PrintableLine> lines)
        {
            return new List<PrintableLine>(lines.Select(line => line.Clone()));
        }

        private IEnumerable<PrintableLine> GetDocumentInfoFooterLines(int? pageNumber)
        {

            List<PrintableLine> documentInfoFooterLines = new List<PrintableLine>();

            if (currentDocument.DocumentVersion.HasValue())
            {
                string textToPrint = GetDocumentInfoFooterText(pageNumber);

                documentInfoFooterLines.Add(new PrintableLine(textToPrint));
                documentInfoFooterLines.Add(new PrintableLine());
            }

            return documentInfoFooterLines;
        }

        private string GetDocumentInfoFooterText(int? pageNumber)
        {
            return pageNumber.HasValue 
                ? "{0}: {1}    {2}: {3}".FormatUsing(LocalizableStrings.Version, currentDocument.DocumentVersion, LocalizableStrings.Page, pageNumber) 
                : "{0}: {1}".FormatUsing(LocalizableStrings.Version, currentDocument.DocumentVersion);
        }

        private IEnumerable<PrintableLine> GetFormattedLines(IEnumerable<TemplateTag> tagLine)
        {
            var lines = new List<PrintableLine>();

            foreach (var tag in tagLine)
            {
                //if the tag is a carriage return empty the current lines and add empty lines accordingly
                if (tag.TagType == TemplateTagTypes.Cr)
                {
                    //Remove lines with text having only spaces, so the new line is being applied.
                    lines.RemoveAll(line => line.IsTextLine && string.IsNullOrEmpty(line.Text.Trim(' ')));

                    // A Cr tag of Size n yields n-1 blank lines. The text line it ends supplies
                    // the last one.
                    for (var lineIndex = 0; lineIndex < tag.Size - 1; lineIndex++)
                    {
                        lines.Add(new PrintableLine(string.Empty));
                    }
                    // A line made only of a Cr has no text line to end, so it adds one more. Size
                    // 1 then gives exactly one blank line.
                    if(tagLine.HasSingleItem())//add on more line on empty line feed
                        lines.Add(new PrintableLine(string.Empty));
                }
                else if (tag.TagType == TemplateTagTypes.Logo)
                {
                    logoHeightInLines = tag.Size;
                    lines.Add(new PrintableLine { LogoPrintCommand = tag.TextToPrint });
                }
                else if (tag.TagType == TemplateTagTypes.Signature)
                {
                    lines.Add(new PrintableLine());
                    lines.Last().Signature = tag.SignatureImage;
                }
                else if(tag.TagType == TemplateTagTypes.Barcode)
                {
                    lines.Add(new PrintableLine 
                        { BarcodedText = tag.TextToPrint, BarcodeHeight = tag.Size, AbsolutePositionX = tag.StartPosition });
                }
                else if (tag.TagType == TemplateTagTypes.ReverseLinefeed)
                {
                    lines.Add(new PrintableLine
                        { ReverseLinefeeds = tag.Size });
                }
                else
                {
                    //otherwise word wrap the text to fit else where and append whatever doesn't fit
                    var wordWrappedLines = GetWordWrappedLines(tag.Size, tag.TextToPrint).ToArray();

                    // Tags on one line overlay each other by column. The list grows to the tallest
                    // wrapped tag.
                    while (lines.Count < wordWrappedLines.Length)
                    {
                        lines.Add(new PrintableLine());
                    }

                    for (var lineIndex = 0; lineIndex < wordWrappedLines.Length; lineIndex++)
                    {
                        lines[lineIndex].Text = PrintPositionallyIntoString(lines[lineIndex].Text, wordWrappedLines[lineIndex], tag.StartPosition, tag.Size, tag.Justify);
                    }

                    // Rows below this tag's wrapped text get its column range blanked. That keeps
                    // every row the same width at this position.
                    for (int lineIndex = wordWrappedLines.Length; lineIndex < lines.Count; lineIndex++)
                    {
                        //if you've padded out to that position make sure it's empty, this is so that a text that's much shorter that the width
                        //will overwite its predecessor
                        lines[lineIndex].Text = PrintPositionallyIntoString(lines[lineIndex].Text, Repeat(" ", tag.Size), tag.StartPosition, tag.Size, tag.Justify);
                    }
                }
            }

            return lines;
        }

        private string PrintPositionallyIntoString(string existingString, string textToPrint, int startIndex, int size, TemplateTagJustification justification)
        {
            existingString = existingString ?? "";

            var textToPrintLength = textToPrint?.Length ?? 0;
            // This goes negative when the text is wider than size. Repeat then returns empty and
            // no padding is added.
            var extraSpace = size - textToPrintLength;

            var spaceBefore = "";
            var spaceAfter = "";

            //Add the justification
            switch (justification)
            {
                case TemplateTagJustification.Left:
                    spaceBefore = "";
                    spaceAfter = Repeat(" ", extraSpace);
                    break;
                case TemplateTagJustification.Right:
                    spaceBefore = Repeat(" ", extraSpace);
                    spaceAfter = "";
                    break;
                case TemplateTagJustification.Center:
                    // Odd extra space puts the spare space after the text. An extra of 5 gives 2
                    // before and 3 after.
                    spaceBefore = Repeat(" ", extraSpace / 2);
                    spaceAfter = Repeat(" ", extraSpace - spaceBefore.Length);
                    break;
            }

            textToPrint = "{0}{1}{2}".FormatUsing(spaceBefore, textToPrint, spaceAfter);

            // A short existing line is padded with spaces up to startIndex, then the new text is
            // appended.
            if (existingString.Length <= startIndex) //if the string is is not padded out to the star index, pad it
            {
                return "{0}{1}{2}".FormatUsing(
                        existingString,
                        Repeat(" ", startIndex - existingString.Length),
                        textToPrint);
            }

            //otherwise merge the string at start index
            var endIndex = startIndex + size;

            return "{0}{1}{2}".FormatUsing(
                existingString.Substring(0, startIndex),
                textToPrint,
                existingString.Length > endIndex ? existingString.Substring(endIndex, existingString.Length - endIndex) : string.Empty);
        }

        private static string Repeat(string text, int count)
        {
            // Zero or negative counts give an empty string.
            return count > 0 ? string.Concat(Enumerable.Repeat(text, count)) : string.Empty;
        }

        private IEnumerable<List<TemplateTag>> SplitOnTagTypes(IEnumerable<TemplateTag> tags, params TemplateTagTypes[] tagTypesToSplitOn)
        {
            // Instance tags expand in place to the document's tag list of the same type. Each list
            // is split recursively with the same break tags.
            var instanceTags = new Dictionary<TemplateTagTypes, List<TemplateTag>>
            {
                { TemplateTagTypes.Items, currentDocument.Items },
                { TemplateTagTypes.AssetItems, currentDocument.AssetItems } ,
                { TemplateTagTypes.HardGoodItems, currentDocument.HardGoodItems } ,
                { TemplateTagTypes.DeliveredAssets, currentDocument.DeliveredAssets },
                { TemplateTagTypes.DeliveredNotScannedAssets , currentDocument.DeliveredNotScannedAssets  },
                { TemplateTagTypes.ReturnedAssets , currentDocument.ReturnedAssets  },
                { TemplateTagTypes.ReturnedNotScannedAssets , currentDocument.ReturnedNotScannedAssets  },
                { TemplateTagTypes.UniqueDeliveredSummary , currentDocument.UniqueDeliveredSummary  },
                { TemplateTagTypes.UniqueReturnedSummary , currentDocument.UniqueReturnedSummary  },
                { TemplateTagTypes.NotScannedsByTypeSummary , currentDocument.NotScannedsByTypeSummary  },
                { TemplateTagTypes.DeliveredAssetsByProductCode , currentDocument.DeliveredAssetsByProductCode },
                { TemplateTagTypes.ReturnedAssetsByProductCode , currentDocument.ReturnedAssetsByProductCode  },
                { TemplateTagTypes.DeliveredHardGoodsByProductCode , currentDocument.DeliveredHardGoodsByProductCode },
                { TemplateTagTypes.DangerousGoodsDeclaration, currentDocument.DangerousGoodsDeclaration },
                { TemplateTagTypes.OrderCharges, currentDocument.OrderCharges},
                { TemplateTagTypes.BulkDeliveries, currentDocument.BulkDeliveries},
                { TemplateTagTypes.BulkDeliveriesHeader, currentDocument.BulkDeliveriesHeader},
                { TemplateTagTypes.CashOrder, currentDocument.CashOrder},
                { TemplateTagTypes.PricingRequired, currentDocument.PricingRequired}
            };

            var finalTagList = new List<List<TemplateTag>>();
            var singleLine = new List<TemplateTag>();

            //cycle through the provided tags
            foreach (var tag in tags)
            {
                List<TemplateTag> instanceList;

                //if the tag is an instance tag, split and add the children in place
                if (instanceTags.TryGetValue(tag.TagType, out instanceList))
                {
                    //add any items to this point as a single list
                    finalTagList.Add(singleLine);
                    singleLine = new List<TemplateTag>();

                    //split the instance list and add to the list
                    switch(tag.TagType){
                        // These two tags also keep themselves as their own line ahead of their
                        // children.
                        case TemplateTagTypes.CashOrder:
                        case TemplateTagTypes.PricingRequired:
                            finalTagList.Add(new List<TemplateTag>{tag});
                            break;
                    }
                    var subTags = SplitOnTagTypes(instanceList, tagTypesToSplitOn).ToList();
                    finalTagList.AddRange(subTags);
                }
                else
                {
                    //otherwise add this item to the singleline list
                    singleLine.Add(tag);

                    //if this is a split tag, split it
                    if (tagTypesToSplitOn.Contains(tag.TagType))
                    {
                        finalTagList.Add(singleLine);
                        singleLine = new List<TemplateTag>();
                    }
                }
            }

            // The last line has no closing break tag.
            finalTagList.Add(singleLine); //and add what's left

            return finalTagList;
        }

        private IEnumerable<string> GetWordWrappedLines(int maxCharsPerLine, string text)
        {
            //Guard - zero length
            if (string.IsNullOrEmpty(text) || maxCharsPerLine <= 0)
            { return new List<string> { text }; }

            string[] splitText = text.Split('\n');

            var returnList = new List<string>();
            foreach (var line in splitText)
            {

                // Both \n and \r\n endings are accepted.
                var currentLine = line.TrimEnd('\r');

                if (currentLine.DoesNotHaveValue())
                {
                    //add an empty line - the wordwrap will not add one
                    returnList.Add(Environment.NewLine);
                    continue;
                }

                while (currentLine.Length > 0)
                {
                    //is this line short enough?
                    if (currentLine.Length <= maxCharsPerLine)
                    {
                        returnList.Add(currentLine);
                        break;
                    }

                    //find that last possible break point in this string
                    var lineBreak = 0;
                    // The default is a hard cut at the width. With width 10, "abcdefghijklmno"
                    // gives "abcdefghij" and "klmno".
                    var prevLineBreak = maxCharsPerLine - 1;
                    while (lineBreak < currentLine.Length) //walk the string
                    {
                        lineBreak = currentLine.IndexOfAny(breakableChars, lineBreak); //find the next break point
                        if (lineBreak == -1 ||  //if there isn't another break point use the last one
                            lineBreak > maxCharsPerLine || //or if the next break point is in the next max size line
                            (lineBreak == maxCharsPerLine && currentLine[lineBreak] != ' ')) //or if it is on the right end without a whitespace
                        {
                            break;
                        }

                        // This stops when the search returns the position already taken.
                        if (lineBreak == prevLineBreak) //but not before the last found blank
                        {
                            break;
                        }

                        prevLineBreak = lineBreak;
                        lineBreak = prevLineBreak + 1;
                    }

                    // The break character stays on the first line. Spaces are trimmed away, but
                    // ',' and '-' remain.
                    returnList.Add(currentLine.Substring(0, prevLineBreak + 1).TrimEnd());
                    currentLine = currentLine.Substring(prevLineBreak + 1);
                }
            }

            return returnList;
        }

        public class PrintableLine
        {
            public PrintableLine() : this("") { }

            public PrintableLine(string lineText)
            {
                Text = lineText;
            }

            public bool SendNewPageBeforeContent { get; set; } = false;
            public string Text { get; set; }
            public byte[] Signature { get; set; }
            public string LogoPrintCommand { get; set; }
            public string BarcodedText { get; set; }
            public int BarcodeHeight { get; set; }
            public int AbsolutePositionX { get; set; }
            /// <summary>
            /// A line is plain text only when it has no signature, logo or barcode.
            /// </summary>
            public bool IsTextLine => Signature == null && LogoPrintCommand.DoesNotHaveValue() && BarcodedText.DoesNotHaveValue();
            public int ReverseLinefeeds { get; set; }

            public PrintableLine Clone()
            {
                // This is a shallow copy, so the Signature array is shared with the source line.
                return (PrintableLine)this.MemberwiseClone();
            }
        }


    }
}
