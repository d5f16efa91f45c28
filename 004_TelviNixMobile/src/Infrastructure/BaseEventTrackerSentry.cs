/*
 * Sends the tracker's events to Sentry: exceptions become captured events, plain events become
 * breadcrumbs, and transaction calls map onto one static Sentry transaction with child spans. Each
 * public call is wrapped in try/catch and logs its own failures instead of throwing to the caller.
 * Logging is off for local builds or when a feature toggle says so, and tracing outside production
 * also needs a second toggle. Subclasses supply platform options, which are applied first during
 * SDK setup, and platform tags, which are merged into every tag set. The before-send hooks add
 * attachments and tags to unhandled crashes and fill in a missing user from the session.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Data.Repositories.Reference;
using ServiceStack;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Exceptions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using Sentry;
using System.Text;
using TelviNix.RestApi.Interface.Documentation;

namespace TelviNix.Mobile.Infrastructure;

public abstract class BaseEventTrackerSentry : BaseEventTracker
{
    private readonly ILogger logger;
    private readonly IPropertiesReader propertiesReader;
    private readonly IPreferencesManager preferencesManager;
    private readonly SettingsRepository settingsRepository;
    /// <summary>
    /// Static, so one transaction is shared by all instances: Start replaces it, child events
    /// attach to it, and Finish ends and clears it.
    /// </summary>
    private static ITransactionTracer transaction;
    /// <summary>
    /// The TracesSampler reads this on every new transaction, so UpdateSamplingRate takes effect
    /// without reinitializing the SDK. It starts at 1.0, so every transaction is sampled.
    /// </summary>
    private static decimal? tracesSampleRate = 1.0M;

    protected BaseEventTrackerSentry(
        ILogger logger,
        IPropertiesReader propertiesReader,
        IPreferencesManager preferencesManager,
        IDatabaseManager databaseManager,
        IDeviceConfigManager deviceConfigManager,
        SettingsRepository settingsRepository)
        : base(propertiesReader, preferencesManager, databaseManager, deviceConfigManager, settingsRepository)
    {
        this.logger = logger;
        this.propertiesReader = propertiesReader;
        this.preferencesManager = preferencesManager;
        this.settingsRepository = settingsRepository;
    }

    /// <summary>
    /// True for local builds or when the feature toggle is set. The toggle is read on each access,
    /// so a settings change applies to the next call.
    /// </summary>
    protected bool DisableSentryLogging
    {
        get { return propertiesReader.IsLocal() || settingsRepository.GetFeatureToggles().DisableSentryLogging; }
    }

    /// <summary>
    /// Example: on a production host with logging on, tracing runs; a non-production host traces
    /// only when EnableSentryTracingInNonProd is true; disabled logging always skips tracing.
    /// </summary>
    private bool SkipTransactionTracing
    {
        get
        {
            if (DisableSentryLogging)
            {
                return true;
            }
            
            if (preferencesManager.IsProductionHost)
            {
                return false;
            }
            
            // de/activate tracing in non prod fta
            return !settingsRepository.GetFeatureToggles().EnableSentryTracingInNonProd;
        }
    }

    /// <summary>
    /// A failure during SDK setup is logged and swallowed, so the app keeps running without Sentry.
    /// </summary>
    public override void Initialize()
    {
        if (DisableSentryLogging) return;

        try
        {
            InitializeSentrySdk();
        }
        catch (Exception ex)
        {
            logger.Error("Error initializing Sentry Sdk", ex);
        }
    }

    private void InitializeSentrySdk()
    {
        SentrySdk.Init(options =>
        {
            // Platform options are applied first, so the settings below override any the platform
            // set for the same fields.
            SetPlatformSpecificOptions(options);
            options.Environment = preferencesManager.EnvironmentDisplay;
            options.SendDefaultPii = true;
            options.Debug = false;
            // Allow the SDK continue to operate even if NewHostInitialized is not called
            // or ShutdownHostIfActive is called from another thread
            options.IsGlobalModeEnabled = true;
            // A null rate falls back to 1.0, which samples every transaction.
            options.TracesSampler = _ => tracesSampleRate.HasValue ? (double)tracesSampleRate.Value : 1d;
            options.SetBeforeSend((sentryEvent, hint) =>
            {
                // Compares the exact runtime type, so subclasses of IgnorableException are still
                // sent; returning null drops the event.
                if (sentryEvent.Exception != null && sentryEvent.Exception.GetType() == typeof(IgnorableException))
                {
                    return null;
                }
                
                // Only events with an unhandled mechanism get attachments and tags here. Handled
                // exceptions from TrackException already carry tags set on their capture scope.
                if (sentryEvent.SentryExceptions?.Any(e => e.Mechanism?.Handled == false) == true)
                {
                    foreach (var attachment in GetAttachments())
                    {
                        hint.AddAttachment(Encoding.UTF8.GetBytes(attachment.Value), attachment.Key);
                    }

                    var properties = GetProperties();
                    AddPlatformSpecificPropertiesTo(properties);
                    foreach (var pair in properties)
                    {
                        sentryEvent.SetTag(pair.Key, pair.Value);
                    }
                }

                // When no email is set, the session username is used for both username and email.
                // SetUsername also stores it on the scope, so later events carry it too.
                if (sentryEvent.User.Email == null)
                {
                    var username = preferencesManager.AuthenticationSession?.Username;
                    if (username != null)
                    {
                        sentryEvent.User.Username = username;
                        sentryEvent.User.Email = username;
                        SetUsername(username);
                    }
                }

                return sentryEvent;
            });
            
            // Applies the same user fill-in as for events to transactions before they are sent.
            options.SetBeforeSendTransaction(sentryTransaction =>
                {
                    if (sentryTransaction.User.Email == null)
                    {
                        var username = preferencesManager.AuthenticationSession?.Username;
                        if (username != null)
                        {
                            sentryTransaction.User.Username = username;
                            sentryTransaction.User.Email = username;
                            SetUsername(username);
                        }
                    }

                    return sentryTransaction;
                }
            );

            // Seeds the scope user at startup; a null username gives an empty SentryUser.
            var userName = preferencesManager.AuthenticationSession?.Username;
            SetUsername(userName);
        });
    }

    /// <summary>
    /// The event is logged even when Sentry is off. Otherwise it is added as a breadcrumb, which
    /// Sentry attaches to later captured events rather than sending on its own.
    /// </summary>
    public override void TrackEvent(string eventName, string propertyKey = null, string propertyValue = null)
    {
        try
        {
            logger.Verbose("Event: " + eventName);
            if (DisableSentryLogging) return;

            var properties = GetProperties(propertyKey, propertyValue);
            AddPlatformSpecificPropertiesTo(properties);

            SentrySdk.AddBreadcrumb(eventName, "event", "default", properties);
        }
        catch (Exception ex)
        {
            logger.Error("Error adding Sentry Breadcrumb", ex);
        }
    }

    /// <summary>
    /// Logs every handled exception, then sends it with tags unless logging is off or the exception
    /// is an HTTP 422 WebServiceException.
    /// </summary>
    public override void TrackException(Exception ex, Dictionary<string, string> diagnosticData = null)
    {
        try
        {
            logger.Error("Handled exception", ex);
            if (DisableSentryLogging) return;

            var webServiceEx = ex as WebServiceException;
            // Don't send http 422's to sentry - we show a dialog to the user
            if (webServiceEx != null && webServiceEx.StatusCode == ApiConstants.UnprocessableEntityStatusCode)
            {
                return;
            }

            var properties = GetProperties(diagnosticData);
            AddPlatformSpecificPropertiesTo(properties);

            SentrySdk.CaptureException(ex, scope =>
            {
                foreach (var pair in properties)
                {
                    scope.SetTag(pair.Key, pair.Value);
                }
            });
        }
        catch (Exception ex2)
        {
            logger.Error("Error sending exception to Sentry", ex2);
        }
    }

    public override void StartTransactionTrace(string transactionName, string operationName, Dictionary<string, string> diagnosticData = null)
    {
        try
        {
            if (SkipTransactionTracing)
            {
                return;
            }
            
            StartTransactionTraceInternal(transactionName, operationName, diagnosticData);
        }
        catch (Exception ex)
        {
            logger.Error("Error starting Sentry Transaction", ex);
        }
    }

    /// <summary>
    /// The new transaction replaces whatever the static field held, so FinishTransactionTrace can
    /// only finish the most recent one.
    /// </summary>
    private ITransactionTracer StartTransactionTraceInternal(string transactionName, string operationName, Dictionary<string, string> diagnosticData = null)
    {
        transaction = SentrySdk.StartTransaction(transactionName, operationName);

        var tags = GetProperties(diagnosticData);
        AddPlatformSpecificPropertiesTo(tags);
        foreach (var pair in tags)
        {
            transaction.SetTag(pair.Key, pair.Value);
        }

        return transaction;
    }

    public override void FinishTransactionTrace()
    {
        try
        {
            if (SkipTransactionTracing)
            {
                return;
            }
            // Clearing the field lets the next StartChildTransactionEvent begin a fresh ad-hoc
            // transaction.
            transaction?.Finish();
            transaction = null;
        }
        catch (Exception ex)
        {
            logger.Error("Error finishing Sentry Transaction", ex);
        }
    }
    
    /// <summary>
    /// Returns the span as object, or null when tracing is skipped or fails; pass it back to
    /// FinishChildTransactionEvent to end it.
    /// </summary>
    public override object StartChildTransactionEvent(string eventName)
    {
        try
        {
            if (SkipTransactionTracing)
            {
                return null;
            }

            // Without an active transaction, a generic ad-hoc one is started so the span has a
            // parent. It stays open until FinishTransactionTrace is called.
            if (transaction == null)
            {
                transaction = StartTransactionTraceInternal("Ad-hoc Transaction", "Start Transaction");
            }
            return transaction?.StartChild(eventName);
        }
        catch (Exception ex)
        {
            logger.Error("Error starting child Sentry Transaction", ex);
            return null;
        }
    }

    public override void FinishChildTransactionEvent(object transactionEvent)
    {
        try
        {
            if (SkipTransactionTracing)
            {
                return;
            }

            // Anything that is not an ISpan, including the null returned by a skipped start, is
            // ignored.
            if (transactionEvent is ISpan sentrySpan)
            {
                sentrySpan.Finish();
            }
        }
        catch (Exception ex)
        {
            logger.Error("Error finishing child Sentry Transaction", ex);
        }
    }

    public override void SetUsername(string username)
    {
        try
        {
            if (DisableSentryLogging) return;

            SentrySdk.ConfigureScope(scope =>
            {
                // A null username sets an empty user, which clears the identity from the scope.
                var user = username != null ? new SentryUser { Email = username, Username = username } : new SentryUser { };
                scope.User = user;
            });
        }
        catch (Exception ex)
        {
            logger.Error("Error setting username in Sentry scope", ex);
        }
    }
    
    public override void SetEnvironment(string hostName)
    {
        try
        {
            if (DisableSentryLogging) return;

            // The host name is converted to an environment name and stored on the scope, replacing
            // the Environment set at init for later events.
            var environment = BasePreferencesManager.GetNonLocalizedEnvironmentName(hostName);
            SentrySdk.ConfigureScope(scope =>
            {
                scope.Environment = environment;
            });
        }
        catch (Exception ex)
        {
            logger.Error("Error setting environment in Sentry scope", ex);
        }
    }

    /// <summary>
    /// Runs even when logging is off. A toggle without a value keeps the previous rate rather than
    /// resetting it to 1.0.
    /// </summary>
    public override void UpdateSamplingRate()
    {
        try
        {
            var featureToggles = settingsRepository.GetFeatureToggles();
            var adhocSamplingRate = featureToggles.SentryTraceSampleRate;
            if (adhocSamplingRate.HasValue)
            {
                tracesSampleRate = adhocSamplingRate;
            }
        }
        catch (Exception ex)
        {
            logger.Error("Error setting trace sampling rate in Sentry scope", ex);
        }
    }

    /// <summary>
    /// Uses Dictionary.Add, so a platform key that matches an existing tag throws
    /// ArgumentException.
    /// </summary>
    private void AddPlatformSpecificPropertiesTo(IDictionary<string, string> properties)
    {
        var platformSpecificProperties = GetPlatformSpecificProperties();
        foreach (var property in platformSpecificProperties)
        {
            properties.Add(property.Key, property.Value);
        }
    }

    protected abstract IDictionary<string, string> GetPlatformSpecificProperties();
    protected abstract void SetPlatformSpecificOptions(SentryOptions options);
}
