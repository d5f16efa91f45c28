/*
 * Validates a scanned tag against configurable regex patterns and normalizes its value in place.
 * IsSatisfiedBy strips a configured prefix constant and checks the value against the pattern list.
 * It then drops a mod-43 checksum digit and pattern prefixes as the matched pattern calls for, and
 * last runs a subclass hook. Subclasses supply the patterns, the prefix constant and whether
 * manual entries keep their prefix.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
	public abstract class BaseValidComplexScanSpecification : BaseValidScanSpecification
	{
		private readonly PrefixValidationSpecification prefixSpecification;
		private readonly Mod43ChecksumSpecification mod43ChecksumSpecification;

		protected abstract string ComplexValidationPatterns { get; }
		protected abstract string PrefixConstant { get; }
		protected abstract bool SkipStripPrefixOnManualEntry { get; }
		protected BaseValidComplexScanSpecification(PrefixValidationSpecification prefixSpecification,
			Mod43ChecksumSpecification mod43ChecksumSpecification)
		{
			this.prefixSpecification = prefixSpecification;
			this.mod43ChecksumSpecification = mod43ChecksumSpecification;
		}

		// Executes Complex/Compound barcode pattern validation
		public override bool IsSatisfiedBy(ScannedItem scannedItem)
		{
			// Stripping comes before matching, so patterns are written for the value without the
			// prefix. The tag stays changed even when validation then fails.
			DropPrefixConstant(scannedItem);

			// No patterns configured means every value passes, after the prefix may already have
			// been stripped.
			if (ComplexValidationPatterns.DoesNotHaveValue()) return true;

			var patternVerifier = new ValidationPatternVerifier(ComplexValidationPatterns);
			if (!patternVerifier.IsSatisfiedBy(scannedItem.TagValueOrDefault()))
				return false;

			// The checksum digit is removed before pattern prefixes, and the matched pattern
			// decides both steps.
			DropChecksumDigit(scannedItem, patternVerifier.MatchedPattern);
			DropPatternPrefixes(scannedItem, patternVerifier.MatchedPattern);

			return AdditionalValidation(scannedItem);
		}

		/// <summary>
		/// Subclass hook; runs only after a pattern matched, on the already trimmed value.
		/// </summary>
		protected virtual bool AdditionalValidation(ScannedItem scannedItem) => true;

		private void DropChecksumDigit(ScannedItem item, string pattern)
		{
			if (mod43ChecksumSpecification.IsSatisfiedBy(pattern))
			{
				Mod43ChecksumSpecification.DropChecksumDigit(item);
			}
		}

		private void DropPatternPrefixes(ScannedItem scannedItem, string pattern)
		{
			if (prefixSpecification.IsSatisfiedBy(new PrefixValidation
			{
				Pattern = pattern,
				Value = scannedItem.TagValueOrDefault()
			}))
			{
				scannedItem.Tag.Value = prefixSpecification.DropPrefix(scannedItem.TagValueOrDefault());
			}
		}

		private void DropPrefixConstant(ScannedItem scannedItem)
		{
			// Manually keyed values keep their prefix only when a subclass opts in.
			if (SkipStripPrefixOnManualEntry && scannedItem.Tag.EntryMethod == EntryMethod.Manual)
				return;

			if (MatchesPrefix(scannedItem))
			{
				scannedItem.Tag.Value = prefixSpecification.DropPrefix(scannedItem.TagValueOrDefault());
			}
		}

		/// <summary>
		/// Tests for the prefix without changing the tag. It is false when no prefix constant is
		/// set. The ^ anchor means the prefix must start the value.
		/// </summary>
		public bool MatchesPrefix(ScannedItem scannedItem)
		{
			if (PrefixConstant.HasValue())
				return prefixSpecification.IsSatisfiedBy(new PrefixValidation
				{
					Value = scannedItem.TagValueOrDefault(),
					Pattern = "^" + PrefixConstant
				});

			return false;
		}
	}
}
