/*
 * Turns the keystrokes of a scanner that types like a keyboard into scanned tags. HandleKeyEvent
 * adds each typed character to a shared buffer and restarts a debounced ParseInput, so parsing
 * runs only after InputDelayMs of quiet. ShouldParseBuffer then picks one of the
 * preamble/postamble/delimiter configurations read from the device config. ParseTags cuts the
 * framed values out, keeps any trailing text in the buffer, saves GenericHid as the scanner type
 * preference and hands the tags to Activity, which has to be set before any tag is found. Buffer
 * writes happen under bufferLock because parsing runs on a background task while HandleKeyEvent
 * keeps adding keys.
 */
using Android.Views;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Infrastructure;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class GenericHidScanWedge
    {
        /// <summary>
        /// Quiet period used three ways: as the debounce delay, as the gap after which a new key
        /// discards the old buffer, and as the wait ParseInput and ShouldParseBuffer require before
        /// treating the buffer as complete.
        /// </summary>
        private const int InputDelayMs = 250;

        /// <summary>
        /// One configuration line. An empty Preamble or Postamble means no frame marker on that
        /// side, and empty Delimiters mean each match becomes a single tag.
        /// </summary>
        private class HidConfiguration
        {
            public string Preamble { get; set; } = string.Empty;

            public string Postamble { get; set; } = string.Empty;

            public char[] Delimiters { get; set; } = Array.Empty<char>();
        }

        private readonly IPreferencesManager preferencesManager;
        private readonly DeviceConfig deviceConfig;
        private readonly ILogger logger;
        /// <summary>
        /// Built once in the constructor from the snapshot of deviceConfigManager.Current, so later
        /// config changes are not seen by this instance.
        /// </summary>
        private readonly List<HidConfiguration> validConfigurations;
        private readonly DebouncedTask parseTask;
        private readonly object bufferLock = new object();

        /// <summary>
        /// Null until the first character arrives. While it is null, ShouldParseBuffer refuses to
        /// parse and InputDelayExceeded stays false.
        /// </summary>
        private DateTime? lastDataReceived;
        /// <summary>
        /// Re-entry guard: while one key is being handled, another call returns null without
        /// touching the buffer.
        /// </summary>
        private bool isBusy;
        private List<char> buffer = new List<char>();

        public GenericHidScanWedge(IPreferencesManager preferencesManager, IDeviceConfigManager deviceConfigManager, ILogger logger)
        {
            this.preferencesManager = preferencesManager;
            this.deviceConfig = deviceConfigManager.Current;
            this.logger = logger;
            this.validConfigurations = ParseConfiguration();

            // This task hands ParseInput a CancellationTokenSource. Each buffered key cancels the
            // pending run and schedules a new one.
            parseTask = new DebouncedTask(InputDelayMs, ParseInput);
        }

        /// <summary>
        /// Only settable from outside. ParseTags calls Activity.OnTagScan when it finds tags.
        /// </summary>
        public BaseActivity Activity { private get; set; }

        /// <summary>
        /// Reads one configuration per non-empty line, in the form preamble|postamble|delimiters,
        /// with each part trimmed and then unescaped. Example: the line "&lt;|&gt;|,;" gives
        /// Preamble "&lt;", Postamble "&gt;" and Delimiters ',' and ';'. Trimming happens before
        /// unescaping, so whitespace delimiters must be written as escapes such as \t. An empty
        /// setting yields an empty list, which ShouldParseBuffer treats as parse the whole buffer.
        /// </summary>
        private List<HidConfiguration> ParseConfiguration()
        {
            var result = new List<HidConfiguration>();

            if (deviceConfig.GenericHidScanWedgeConfiguration.DoesNotHaveValue())
            {
                return result;
            }

            var splitConfigurations = deviceConfig.GenericHidScanWedgeConfiguration.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var splitConfiguration in splitConfigurations)
            {
                var configurationItems = splitConfiguration.Split('|');
                // A part containing '|' splits into extra items, so such lines are logged and
                // skipped. As a result, '|' cannot appear in a preamble, postamble or delimiter.
                if (configurationItems.Length != 3)
                {
                    this.logger.Warn("GenericHidScanWedge: Invalid GenericHidScanWedgeConfiguration: " + splitConfiguration);
                    continue;
                }

                var configuration = new HidConfiguration
                {
                    Preamble = Encode(configurationItems[0]?.Trim() ?? string.Empty),
                    Postamble = Encode(configurationItems[1]?.Trim() ?? string.Empty),
                    Delimiters = Encode(configurationItems[2]?.Trim() ?? string.Empty).ToArray()
                };

                result.Add(configuration);
            }

            return result;
        }

        /// <summary>
        /// Turns backslash escapes typed in the config text into real characters. The doubled
        /// backslash is replaced last, so a doubled backslash followed by t, n or r becomes a
        /// backslash plus that control character.
        /// </summary>
        private string Encode(string text)
        {
            return text
                .Replace("\\t", "\t")
                .Replace("\\n", "\n")
                .Replace("\\r", "\r")
                .Replace("\\'", "'")
                .Replace("\\\"", "\"")
                .Replace("\\\\", "\\");
        }

        public bool Enabled => deviceConfig.GenericHidScanWedgeEnabled;

        /// <summary>
        /// RFID is checked first, so if both preferences name GenericHid the tags are typed as
        /// RFID. With neither, the type is None.
        /// </summary>
        private Enums.ScannerType HidScannerType
        {
            get
            {
                if (preferencesManager.RfidHardwareScannerType == RfidHardwareScannerType.GenericHid)
                {
                    return Enums.ScannerType.Rfid;
                }

                if (preferencesManager.BarcodeHardwareScannerType == BarcodeHardwareScannerType.GenericHid)
                {
                    return Enums.ScannerType.Barcode;
                }

                return Enums.ScannerType.None;
            }
        }

        /// <summary>
        /// Returns true when the key was taken as scanner input and null otherwise, never false.
        /// Each key down with a Unicode character is buffered and restarts the parse countdown.
        /// </summary>
        public bool? HandleKeyEvent(KeyEvent e)
        {
            if (isBusy)
            {
                logger.Verbose($"GenericHidScanWedge: busy, ignoring key event for {e.UnicodeChar}");
                return null;
            }

            isBusy = true;

            try
            {
                // we only care about key down events for characters
                if (e.Action == KeyEventActions.Down && e.UnicodeChar > 0)
                {
                    // A gap over InputDelayMs since the last key means any leftover text belongs
                    // to an earlier scan. Example: the buffer holds "ab" from 300 ms ago, so the
                    // next key 'c' first clears it, leaving just "c".
                    if (InputDelayExceeded)
                    {
                        logger.Verbose("GenericHidScanWedge: Timeout, clearing buffer (" + LogEncode(new string(buffer.ToArray())) + ")...");
                        lock (bufferLock)
                        {
                            buffer.Clear();
                        }
                    }

                    lock (bufferLock)
                    {
                        buffer.Add((char)e.UnicodeChar);
                    }

                    // Stamped after the append; InputDelayExceeded and ParseInput measure the
                    // quiet period from here.
                    lastDataReceived = DateTime.Now;

                    try
                    {
                        // Cancelling and then scheduling means only the last key of a burst leads
                        // to a parse, InputDelayMs after it. The task is not awaited, so the key
                        // is reported handled at once.
                        Task.Run(async () =>
                        {
                            parseTask.Cancel();
                            await parseTask.ScheduleExecution();
                        });
                    }
                    catch (TaskCanceledException) { }
                    catch (OperationCanceledException) { }

                    return true;
                }

                // this key is not required here (carriage return, line feed), but this suppresses it after it's already been parsed
                if (buffer.HasItems() && e.UnicodeChar.In(10, 13) && InputDelayExceeded == false)
                {
                    // Key downs that carry a character are handled above and never reach here.
                    // This branch therefore only swallows other actions, such as the key up, of a
                    // CR or LF that came within InputDelayMs while the buffer is not empty.
                    return true;
                }

                return null;
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// False before the first key. Otherwise it compares the wall-clock time since the last
        /// buffered character with InputDelayMs.
        /// </summary>
        private bool InputDelayExceeded => lastDataReceived.HasValue && (DateTime.Now - lastDataReceived) > TimeSpan.FromMilliseconds(InputDelayMs);

        private void ParseInput(CancellationTokenSource cancellationTokenSource)
        {
            // Throws if a newer key has cancelled this scheduled run.
            cancellationTokenSource?.Token.ThrowIfCancellationRequested();

            // sometimes the wedge is not configured to send a special end-of-text character or so,
            // if so, we wait until no new data has been received for a specific amount of time that we'll presume no
            // more new data is coming, and treat whatever is in the buffer as tags

            if ((DateTime.Now - lastDataReceived) < TimeSpan.FromMilliseconds(InputDelayMs))
            {
                logger.Verbose("GenericHidScanWedge: abort parse, more data received");
                return;
            }

            var (shouldParse, config) = ShouldParseBuffer();
            if (shouldParse)
            {
                logger.Verbose("GenericHidScanWedge: parsing data with config " + config.ToJson());
                ParseTags(config);
            }
            else
            {
                logger.Verbose("GenericHidScanWedge: skipping parse");
            }
        }

        /// <summary>
        /// Decides in order. Nothing received yet means no parse. Quiet with no configurations
        /// parses with an empty configuration, so the whole buffer is one tag. Quiet with a single
        /// configuration that has neither preamble nor postamble uses that configuration. Otherwise
        /// the first configuration whose non-empty markers both occur in the buffer wins.
        /// </summary>
        private (bool shouldParse, HidConfiguration config) ShouldParseBuffer()
        {
            if (lastDataReceived.HasValue == false)
            {
                return (false, null);
            }

            if ((DateTime.Now - lastDataReceived) > TimeSpan.FromMilliseconds(InputDelayMs) && validConfigurations.None())
            {
                return (true, new HidConfiguration());
            }

            if ((DateTime.Now - lastDataReceived) > TimeSpan.FromMilliseconds(InputDelayMs) && validConfigurations.Count == 1 && validConfigurations[0].Preamble.DoesNotHaveValue() && validConfigurations[0].Postamble.DoesNotHaveValue())
            {
                return (true, validConfigurations[0]);
            }

            var text = new string(buffer.ToArray());

            foreach (var configuration in validConfigurations)
            {
                // Contains checks presence only, not order; the regex in ParseTags enforces order.
                // Example: with "<" and ">", the buffer ">x<" passes here, finds no regex match,
                // and stays in the buffer.
                if (configuration.Preamble.DoesNotHaveValue() || text.Contains(configuration.Preamble))
                {
                    if (configuration.Postamble.DoesNotHaveValue() || text.Contains(configuration.Postamble))
                    {
                        return (true, configuration);
                    }
                }
            }

            return (false, null);
        }

        /// <summary>
        /// The regex matches the preamble, at least one character of any kind, then the postamble;
        /// with both markers empty it matches the whole buffer. The quantifier is greedy, so
        /// "&lt;a&gt;&lt;b&gt;" with "&lt;" and "&gt;" gives one match spanning both. The Replace
        /// calls below then remove every marker inside it, leaving "ab".
        /// </summary>
        private void ParseTags(HidConfiguration config)
        {
            var text = new string(buffer.ToArray());
            logger.Verbose("GenericHidScanWedge: captured " + LogEncode(text));

            // assumption: the tags within a preamble and postamble don't contain any characters that can "break" the regular expression

            var regex = new System.Text.RegularExpressions.Regex(System.Text.RegularExpressions.Regex.Escape(config.Preamble) + @"(.|\n|\r|\t)+" + System.Text.RegularExpressions.Regex.Escape(config.Postamble));
            var matches = regex.Matches(text);

            // Without a match nothing is removed from the buffer; a key arriving after
            // InputDelayMs will clear it.
            if (matches.Count == 0)
            {
                return;
            }

            var tags = new List<Tag>();

            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                var matchString = match.Value;

                if (config.Preamble.HasValue())
                {
                    matchString = matchString.Replace(config.Preamble, string.Empty);
                }

                if (config.Postamble.HasValue())
                {
                    matchString = matchString.Replace(config.Postamble, string.Empty);
                }

                // sometimes the wedge is configured to send \t between tag values
                var parsedTags = (config.Delimiters?.Length ?? 0) > 0 ? matchString.Split(config.Delimiters, StringSplitOptions.RemoveEmptyEntries) : new[] { matchString };

                // CR and LF are trimmed after the split has already dropped empty entries, so a
                // value made only of CR or LF ends up as an empty tag value. TagType follows
                // HidScannerType.
                var tagsForMatch = parsedTags.Select(t => new Tag
                    {
                        EntryMethod = EntryMethod.Scanned,
                        TagType = HidScannerType.ToTagType(),
                        // hid scan wedge readers on android do not send \n or \r for some reason but on iOS they do...
                        Value = t.Trim('\n', '\r')
                    })
                    .ToList();

                tags.AddRange(tagsForMatch);
            }

            // Drops repeats using Tag's own equality.
            tags = tags.Distinct().ToList();

            // Keeps only the text after the last occurrence of the final match as the new buffer,
            // so a partly received next scan survives. Example: "x<a>y" leaves "y", and text
            // before the match is dropped.
            var lastMatch = matches.LastOrDefault()?.Value;
            if (lastMatch.HasValue())
            {
                var remainingBuffer = text.Substring(text.LastIndexOf(lastMatch) + lastMatch.Length);

                lock (bufferLock)
                {
                    buffer = remainingBuffer.ToCharArray().ToList();

                    logger.Verbose("GenericHidScanWedge: remaining buffer " + LogEncode(remainingBuffer));
                }
            }

            // Records GenericHid as the scanner type preference, so later HidScannerType lookups
            // resolve to it.
            if (tags.Count > 0)
            {
                // defaulting to Barcode in case HidScannerType not determined by config
                if (HidScannerType == Enums.ScannerType.Rfid)
                {
                    preferencesManager.RfidHardwareScannerType = RfidHardwareScannerType.GenericHid;
                }
                else
                {
                    preferencesManager.BarcodeHardwareScannerType = BarcodeHardwareScannerType.GenericHid;
                }

                logger.Verbose($"GenericHidScanWedge: Found {tags.Count} tags: {string.Join(", ", tags.Select(t => t.Value))}");

                Activity.OnTagScan(tags);
            }
        }

        /// <summary>
        /// Makes newline, carriage return and tab visible in log output.
        /// </summary>
        private string LogEncode(string text)
        {
            return text
                .Replace("\n", "{newline}")
                .Replace("\r", "{cr}")
                .Replace("\t", "{tab}");
        }
    }
}
