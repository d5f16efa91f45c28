using System;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Services.VoiceEntry;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.UI.Controllers.Services;

/// <summary>
/// Handles voice entry for a screen.
/// </summary>
/// <typeparam name="T">
/// Type for the underlying screen.
/// </typeparam>
public class VoiceEntryControllerService<T> where T: class, IVoiceEntrySupportedAdapter
{
    #region PRIVATE VARIABLES

    /// <summary>
    /// Voice control mode.
    /// </summary>
    private enum VoiceEntryListeningMode
    {
        None,
        ListeningForField,
        ListeningForValue
    }

    /// <summary>
    /// Reference to the screen.
    /// </summary>
    private readonly T adapter;

    /// <summary>
    /// Metrics for the voice entry operations.
    /// </summary>
    private readonly VoiceEntryMetrics voiceEntryMetrics;

    /// <summary>
    /// Permission service.
    /// </summary>
    private readonly IPermissionService permissionService;

    /// <summary>
    /// Preferences manager.
    /// </summary>
    private readonly IPreferencesManager preferencesManager;

    /// <summary>
    /// Capabilities.
    /// </summary>
    private readonly ICapabilities capabilities;

    /// <summary>
    /// Voice entry speech to text service.
    /// </summary>
    private ISpeechToTextService speechToTextService;

    /// <summary>
    /// Device config (from backend).
    /// </summary>
    private readonly DeviceConfig deviceConfig;

    /// <summary>
    /// Processor for post filtering for voice entry for field names.
    /// </summary>
    private readonly IVoiceEntryPostProcessor fieldNamePostProcessor;
        
    /// <summary>
    /// Processor for post filtering for voice entry for field values.
    /// </summary>
    private readonly IFieldValueVoiceEntryPostProcessorFactory fieldValuePostProcessorFactory;

    /// <summary>
    /// Handles events to track.
    /// </summary>
    private readonly IEventTracker eventTracker;

    /// <summary>
    /// For vibrated feedback.
    /// </summary>
    private readonly IVibrationProvider vibrationProvider;

    /// <summary>
    /// Voice entry is setup and ready to process.
    /// </summary>
    private bool isListening;

    /// <summary>
    /// Keep track of whether or not voice entry was active when the screen was paused.
    /// </summary>
    private bool wasListeningBeforePause;

    /// <summary>
    /// Keep track of when we are listening for a value for a field that launches a new screen so we
    /// can simulate the voice entry processing for that field (return field value completed as if 
    /// the screen had already finished).
    /// </summary>
    private bool hasLaunchedNewScreen;

    /// <summary>
    /// What is the controller currently doing with voice input.
    /// </summary>
    private VoiceEntryListeningMode listeningMode;

    /// <summary>
    /// For special command 'clear' to clear the current field value.
    /// </summary>
    private readonly string specialCommandClear;

    /// <summary>
    /// For special command 'correction' to edit the last populated field.
    /// </summary>
    private readonly string specialCommandCorrection;

    /// <summary>
    /// For special command to navigate to the previous screen.
    /// </summary>
    private readonly string specialCommandNavigatePrevious;
        
    /// <summary>
    /// For special command to navigate to the next screen.
    /// </summary>
    private readonly string specialCommandNavigateNext;

    /// <summary>
    /// For special command 'next' to jump to the the next field.
    /// </summary>
    private readonly string specialCommandNextField;

    /// <summary>
    /// For special command 'back' to go back to the previous field.
    /// </summary>
    private readonly string specialCommandPreviousField;

    /// <summary>
    /// Field being actively populated.
    /// </summary>
    private VoiceEntryEnabledField activeField;

    /// <summary>
    /// Field most recently given a value by voice, kept so 'correction' can reopen it and so
    /// 'next'/'back' have a reference point when no field is active. Cleared when a correction
    /// takes it over.
    /// </summary>
    private VoiceEntryEnabledField lastActiveField;

    #endregion // PRIVATE VARIABLES

    #region PUBLIC PROPERTIES

    /// <summary>
    /// Service to create speech to text service.
    /// </summary>
    private readonly ISpeechToTextServiceFactory speechToTextServiceFactory;
        
    /// <summary>
    /// Handler for navigating to the next screen.
    /// </summary>
    public Func<Task<bool>> NavigateNextHandler { private get; set; }
        
    /// <summary>
    /// Handler for navigating to the previous screen.
    /// </summary>
    public Func<Task<bool>> NavigatePreviousHandler { private get; set; }

    #endregion // PUBLIC PROPERTIES

    #region CTOR

    /// <summary>
    /// Initializes a new instance of the <see cref="VoiceEntryControllerService{T}"/> class.
    /// </summary>
    /// <param name="adapter">
    /// The screen adapter.
    /// </param>
    /// <param name="currentAction">
    /// The current action. Used for metrics on voice entry.
    /// </param>
    public VoiceEntryControllerService(T adapter, BaseAction currentAction)
    {
        this.adapter = adapter;
        voiceEntryMetrics = currentAction?.ActionVoiceEntryMetrics;

        specialCommandClear = LocalizableStrings.VoiceEntryClear;
        specialCommandCorrection = LocalizableStrings.VoiceEntryCorrection;
        specialCommandNavigatePrevious = LocalizableStrings.VoiceEntryPreviousScreen;
        specialCommandNavigateNext = LocalizableStrings.VoiceEntryNextScreen;
        specialCommandPreviousField = LocalizableStrings.VoiceEntryPreviousField;
        specialCommandNextField = LocalizableStrings.VoiceEntryNextField;

        deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
        permissionService = IoC.Resolve<IPermissionService>();
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        capabilities = IoC.Resolve<ICapabilities>();
        eventTracker = IoC.Resolve<IEventTracker>();
        vibrationProvider = IoC.Resolve<IVibrationProvider>();

        speechToTextServiceFactory = IoC.Resolve<ISpeechToTextServiceFactory>();
        fieldNamePostProcessor = new FieldNameVoiceEntryPostProcessorFuzzySharp();
        fieldValuePostProcessorFactory = IoC.Resolve<IFieldValueVoiceEntryPostProcessorFactory>();
    }

    #endregion // CTOR

    #region PUBLIC METHODS (ROUTINES)

    /// <summary>
    /// Set up anything needed for voice entry.
    /// </summary>
    /// <returns>Task.</returns>
    public async Task InitializeAsync()
    {
        // Only continue if voice entry is enabled.
        if (!deviceConfig.IsDeviceVoiceEntryEnabled || !capabilities.SupportsVoiceEntry)
        {
            adapter.InitializeVoiceEntry(false);
            return;
        }

        // Make sure we have what we need to continue.
        var permissionStatus = await permissionService.CheckMicrophonePermissionStatus();
        if (permissionStatus != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
        {
            // We don't currently have access to the microphone. Only show the message we don't have permission if
            // we haven't requested permission yet in this app (PermissionStatus.Unknown).
            if (preferencesManager.MicrophonePermissionDenied)
            {
                adapter.InitializeVoiceEntry(false);
                return;
            }

            // Request permission.
            var requestStatus = await permissionService.RequestMicrophonePermission();
            if (requestStatus != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            {
                adapter.ShowToast(LocalizableStrings.VoiceEntryMicrophonePermissionDenied);
                adapter.InitializeVoiceEntry(false);
                return;
            }
        }

        // Adapter hookups.
        adapter.ToggleListeningMode = ToggleListeningMode;
        adapter.NavigateToNextFieldWithVolButton = NavigateToNextFieldWithVolButton;
        adapter.NavigateToPreviousFieldWithVolButton = NavigateToPreviousFieldWithVolButton;
        adapter.NavigateToNextScreenWithVolButton = NavigateToNextScreenWithVolButton;
        adapter.NavigateToPreviousScreenWithVolButton = NavigateToPreviousScreenWithVolButton;
        adapter.RefreshVoiceEnabledFields = RefreshVoiceEnabledFields;

        adapter.PauseAsync = PauseAsync;
        adapter.RefreshAsync = RefreshAsync;
        adapter.DestroyAsync = DestroyAsync;

        // Initialize voice controls.
        adapter.InitializeVoiceEntry(true);

        // Set up the speech to text service.
        CreateSpeechToTextServiceIfRequired();

        // Should we auto activate voice entry mic?
        if (adapter.AutoEnableVoiceEntryMic || preferencesManager.IsVoiceEntryMicAutoEnabled)
            await ToggleListeningMode();
    }

    /// <summary>
    /// Normally this service is created when the user toggles the microphone.
    /// This is not generally an issue unless a screen is activated with voice input and launches a new
    /// screen and returns. That is, the previous screen context is cleared and this instance is replaced for 
    /// the screen.
    /// </summary>
    private void CreateSpeechToTextServiceIfRequired()
    {
        // Reuses an existing service so a second call does not subscribe SpeechRecognizedHandler
        // twice.
        if (speechToTextService != null) return;

        // Use the Speech To Text Factory to create the speech to text service.
        speechToTextService = speechToTextServiceFactory.CreateSpeechToTextService();

        speechToTextService.OnSpeechRecognized += SpeechRecognizedHandler;
        speechToTextService.AdapterName = adapter.GetType().Name;
    }

    /// <summary>
    /// Setup the controller internal state which depends on voice entry fields in the current screen.
    /// </summary>
    public void InitializeStateForVoiceEntry()
    {
        // Does nothing until listening has started, so a refresh while voice entry is off leaves
        // the instructions and active field untouched.
        if (!CanUseVoiceEntry || !isListening) return;

        var fields = adapter.VoiceEntryEnabledFields;
        if (fields.None()) return;

        // Start the screen listening for field value for the next field.
        bool initializeActiveFieldValue = false;
        VoiceEntryEnabledField activeFieldNext = null;
        if (fields.Count == 1)
        {
            // When there is only a field to enabled the controller is done here.
            initializeActiveFieldValue = fields.First().DoesNotLaunchesNewScreen;
            activeFieldNext = fields.First();
        }
        else if (preferencesManager.AutoAdvanceToNextFieldVoiceEntry)
        {
            // Auto-advance starts at the first unpopulated field in list order, so fields filled
            // by the backend are skipped; null when every field is populated.
            var fieldNext = fields.FirstOrDefault(f => !adapter.IsFieldPopulated(f.FieldName));
            initializeActiveFieldValue = fieldNext is { DoesNotLaunchesNewScreen: true };
            activeFieldNext = fieldNext;
        }

        // If the first field doesn't launch a new screen, begin voice entry for that field right awayh; if it does launch a new screen
        // it is assumed the user actually speaks a command to launch that field.
        if (initializeActiveFieldValue && activeFieldNext != null)
        {
            listeningMode = VoiceEntryListeningMode.ListeningForValue;
            activeField = activeFieldNext;
            PrepareForFieldValueInput();
            return;
        }

        // Fallback for several fields without auto-advance, for auto-advance with every field
        // populated or the next one launching a screen, and for a single field that launches a
        // screen.
        listeningMode = VoiceEntryListeningMode.ListeningForField; ;
        PrepareForFieldNameInput();
    }

    /// <summary>
    /// Asynchronously pauses the voice entry processing for the screen before the app is paused.
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation.
    /// </returns>
    private async Task PauseAsync()
    {
        // Recorded before the early return so RefreshAsync knows whether to resume; a pause while
        // not listening leaves this false and the resume is skipped.
        wasListeningBeforePause = isListening;
        if (!isListening) return;

        // Passes false so the 'activate voice mode' instructions are not written to a screen that
        // is going away.
        await StopProcessingVoiceEntry(false);
        isListening = false;
    }

    /// <summary>
    /// Asynchronously restarts the voice entry processing after the app is brought back to the
    /// foreground.
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation.
    /// </returns>
    private async Task RefreshAsync()
    {
        // Resume if we were listening before being paused.
        if (wasListeningBeforePause)
        {
            // Capture whether voice entry launched an new screen and we were listening for a value as the active state
            // is fluid an can change as we start and initialize state for voice entry.
            var hasLaunchedNewScreenCurrent = hasLaunchedNewScreen;

            // StartListening is skipped when already listening, but the screen's active state is
            // still set on either path.
            if (!isListening)
                await StartListening();
            
            if (hasLaunchedNewScreenCurrent)
            {
                // Clear this flag as the screen as has presumably been *replaced* (put back in the stack).
                // We emulate a 'pop' or 'navigate-back' for the screen that it has *completed* (at least as far as
                // processing voice input for the field goes).
                hasLaunchedNewScreen = false;
                // Treats the return from the launched screen as the field value being entered, so
                // the flow moves to the next field or back to field names.
                HandleFieldValueInputCompletion();
            }
            else
            {
                InitializeStateForVoiceEntry();
            }
        }
    }

    /// <summary>
    /// Asynchronously destroys the voice entry component and releases resources.
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation.
    /// </returns>
    private async Task DestroyAsync()
    {
        // Called when screen is disappearing.

        if (speechToTextService != null)
        {
            // Unsubscribed before disposal so the handler holds no reference to a disposed service
            // and no late result reaches this controller.
            speechToTextService.OnSpeechRecognized -= SpeechRecognizedHandler;

            await speechToTextService.DisposeService();
            speechToTextService = null;
        }
    }

    /// <summary>
    /// Reloads the voice enabled fields for the screen.
    /// </summary>
    private void RefreshVoiceEnabledFields()
    {
        InitializeStateForVoiceEntry();
    }

    #endregion // PUBLIC METHODS (ROUTINES)

    #region EVENT HANDLERS & DELEGATES

    /// <summary>
    /// Toggles the listening mode for voice input.
    /// </summary>
    /// <returns>
    /// A task representing the asynchronous operation.
    /// </returns>
    private async Task ToggleListeningMode()
    {
        if (!isListening)
            await StartProcessingVoiceEntry();
        else
            await StopProcessingVoiceEntry(true);
    }

    /// <summary>
    /// Handles flipping to the next field when the user uses volume button to control voice input.
    /// </summary>
    /// <returns>True if the 'next' navigation should be obscured.</returns>
    private bool NavigateToNextFieldWithVolButton()
    {
        // No volume button(s) when not using button(s) for voice navigation.
        if (!preferencesManager.UseVolumeButtonsForVoiceNavigation)
            return false;
        NavigateToNextPreviousField(true);
        return true;
    }

    /// <summary>
    /// Handles flipping to the previous field when the user uses volume button to control voice input.
    /// </summary>
    /// <returns>True if the 'previous' navigation is handled (should be obscured).</returns>
    private bool NavigateToPreviousFieldWithVolButton()
    {
        // No volume button(s) when not using button(s) for voice navigation.
        if (!preferencesManager.UseVolumeButtonsForVoiceNavigation)
            return false;
        NavigateToNextPreviousField(false);
        return true;
    }

    /// <summary>
    /// Handles flipping to the previous screen when the user uses volume button to control voice input.
    /// </summary>
    /// <returns>True if the 'previous' screen navigation is not obscured.</returns>
    private async Task<bool> NavigateToPreviousScreenWithVolButton()
    {
        return await NavigateToScreenWithVolButton(NavigatePreviousHandler, LocalizableStrings.VoiceEntryPreviousScreenError);
    }

    /// <summary>
    /// Handles flipping to the next screen when the user uses volume button to control voice input.
    /// </summary>
    /// <returns>True if the 'previous' screen navigation is not obscured..</returns>
    private async Task<bool> NavigateToNextScreenWithVolButton()
    {
        return await NavigateToScreenWithVolButton(NavigateNextHandler, LocalizableStrings.VoiceEntryNextScreenError);
    }

    /// <summary>
    /// Handles flipping to another screen when the user uses volume button to control voice input.
    /// </summary>
    /// <param name="navigateHandler">Navigation handler.</param>
    /// <param name="errorMessage">Error message.</param>
    /// <returns>True if the navigation was not obscured.</returns>
    private async Task<bool> NavigateToScreenWithVolButton(Func<Task<bool>> navigateHandler, string errorMessage)
    {
        // No volume button(s) when: not using button(s) or there is no navigation handler.
        if (!preferencesManager.UseVolumeButtonsForVoiceNavigation || navigateHandler == null)
            return false;

        // Always reports the button press as handled, even when navigation fails or throws, so the
        // volume key is not also passed on.
        try
        {
            // For volume button we don't pass current value as new / active field value.
            // If for some reason we can't navigate, message and vibrate error.
            if (!await navigateHandler.Invoke())
            {
                adapter.ShowToast(errorMessage);
                vibrationProvider.VibrateFailure();
            }
            else
            {
                vibrationProvider.DoubleVibrate();
            }

            return true;
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
            adapter.ShowToast(errorMessage);
            vibrationProvider.VibrateFailure();
            return true;
        }
    }

    /// <summary>
    /// Starts processing voice entry.
    /// </summary>
    private async Task StartProcessingVoiceEntry()
    {
        if (!CanUseVoiceEntry) return;

        await StartListening();

        // Make sure we are in the proper listening state for the screen.
        InitializeStateForVoiceEntry();
    }

    /// <summary>
    /// Start listening on the speech recognition service. Note that this doesn't do anything
    /// with the screen or screen state for voice entry -- the caller is expected to handle that.
    /// </summary>
    /// <returns>Task</returns>
    private async Task StartListening()
    {
        if (!isListening)
        {
            CreateSpeechToTextServiceIfRequired();
            // isListening is set only after StartListening returns, so a failed start leaves the
            // controller in the not-listening state.
            await speechToTextService.StartListening();
                
            isListening = true;
        }

        adapter.SetVoiceEntryActiveStateTo(true);
    }

    /// <summary>
    /// Stop processing voice entry.
    /// </summary>
    /// <param name="isScreenStillActive">
    /// True if the voice related screen elements are still active.
    /// </param>
    private async Task StopProcessingVoiceEntry(bool isScreenStillActive)
    {
        // Reset to the default of waiting for a field name.
        listeningMode = VoiceEntryListeningMode.ListeningForField;

        // Reset screen state for voice input.
        adapter.ClearActiveVoiceEntryField();
        adapter.SetVoiceEntryActiveStateTo(false);
        if (isScreenStillActive)
            adapter.VoiceEntryInstructions = LocalizableStrings.VoiceEntryActivateVoiceMode;

        // Continue as long as the service isn't null.
        if (speechToTextService != null)
        {
            await speechToTextService.DisposeService();
            speechToTextService = null;
        }

        isListening = false;
    }

    /// <summary>
    /// Handles when our speech to text service recognize spoken text.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event args.</param>
    private async void SpeechRecognizedHandler(object sender, SpeechRecognizedEventArgs e)
    {
        try
        {
            string inputText = e.RecognizedText;

            // Save off the original input value so we can capture matches or mismatches in the backend.
            adapter.OriginalVoiceEntryRecognizedText = inputText;

            // Navigation events sub panel and field.
            var navigated = await HandleNavigationCommand(inputText,
                specialCommandNavigateNext, NavigateNextHandler, LocalizableStrings.VoiceEntryNextScreenError);
            if (navigated) return;

            navigated = await HandleNavigationCommand(inputText,
                specialCommandNavigatePrevious, NavigatePreviousHandler,
                LocalizableStrings.VoiceEntryPreviousScreenError);
            if (navigated) return;

            // Field navigation is checked before the listening-mode commands, so 'next' and 'back'
            // work while waiting for a field name or for a value.
            navigated = HandlePreviousNextFieldCommands(inputText);
            if (navigated) return;

            // Handle specific listening mode actions.
            if (listeningMode == VoiceEntryListeningMode.ListeningForField)
            {
                // Correction from field-name mode needs a previous field; with no lastActiveField
                // the word falls through and is treated as a field name.
                if (inputText.Equals(specialCommandCorrection, StringComparison.OrdinalIgnoreCase)
                    && !string.IsNullOrWhiteSpace(lastActiveField?.FieldName))
                {
                    // Correct last populated field value - switch to field value input mode.
                    voiceEntryMetrics?.IncrementCorrectionCommandCount();
                    activeField = lastActiveField;
                    // Cleared so a second 'correction' cannot reopen the same field once it is
                    // active again.
                    lastActiveField = null;
                    PrepareForFieldValueInput();
                    adapter.ClearFieldValueUsingVoiceEntry(activeField.FieldName);
                    vibrationProvider.DoubleVibrate();
                }
                else
                {
                    voiceEntryMetrics?.IncrementFieldNameInputCount();
                    HandleFieldNameInput(inputText);
                }
            }
            else if (listeningMode == VoiceEntryListeningMode.ListeningForValue)
            {
                if (inputText.Equals(specialCommandClear, StringComparison.OrdinalIgnoreCase))
                {
                    // Clear active field and switch back to field name listening mode.
                    voiceEntryMetrics?.IncrementClearCommandCount();
                    // With a single voice field there is no field name to return to, so 'clear' is
                    // counted but changes nothing.
                    if (!string.IsNullOrWhiteSpace(activeField?.FieldName) && adapter.VoiceEntryEnabledFields.Count > 1)
                    {
                        PrepareForFieldNameInput();
                        vibrationProvider.DoubleVibrate();
                    }
                }
                else
                {
                    voiceEntryMetrics?.IncrementFieldValueInputCount();
                    HandleFieldValueInput(inputText);
                }
            }
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
        }
    }

    /// <summary>
    /// Handles when the user states next field/screen or previous field/screen.
    /// </summary>
    /// <param name="inputText">Voice input.</param>
    /// <returns>True if the input text was handled.</returns>
    private bool HandlePreviousNextFieldCommands(string inputText)
    {
        // These compare with the current culture while the other commands use ordinal comparison,
        // so matching can differ by locale.
        bool isGoingToNextField = inputText.Equals(specialCommandNextField, StringComparison.CurrentCultureIgnoreCase);
        bool isGoingToPreviousField = inputText.Equals(specialCommandPreviousField, StringComparison.CurrentCultureIgnoreCase);
            
        if (!isGoingToNextField && !isGoingToPreviousField) return false;

        return NavigateToNextPreviousField(isGoingToNextField);
    }

    /// <summary>
    /// Handles when the user uses 'next' or 'back' field voice entry command; navigating to the next or
    /// previous field value from the active field.
    /// When there is not active field, uses last active field. That is, using the 'correction voice entry
    /// command' puts the field into input mode -- clearing active field -- that would make the 'next' or
    /// 'back' commands ineffective.
    /// </summary>
    /// <param name="isGoingToNext">True if going to next field; false for previous field.</param>
    /// <returns>True if the field navigation was made.</returns>
    private bool NavigateToNextPreviousField(bool isGoingToNext)
    {
        // Allows 'back' navigation after using the 'correction' voice entry command.
        var currentField = activeField ?? lastActiveField;

        // Will be set if the navigation is valid.
        VoiceEntryEnabledField navigateField = null;

        // Any fields at all? Use first if one is NOT active.
        var voiceEntryFields = adapter.VoiceEntryEnabledFields;
        // With no current field the first field is chosen, whatever the direction; with no fields
        // at all the lookup below runs.
        if (currentField == null && voiceEntryFields.Count > 0)
        {
            navigateField = voiceEntryFields.First();
        }
        // When there is an active or last field active, find it in the list,
        // compute the 'next' or 'previous' index, and get the resulting field.
        else
        {
            // Returns -1 when the current field is no longer listed; 'next' then goes to index 0
            // and 'back' fails.
            var indexOfCurrentField = voiceEntryFields.FindIndex(f =>
                f.FieldName.Equals(currentField.FieldName, StringComparison.OrdinalIgnoreCase));
            if (isGoingToNext)
            {
                // Are there fields after the current one we can go to?
                if (indexOfCurrentField < (voiceEntryFields.Count - 1))
                    navigateField = voiceEntryFields[indexOfCurrentField + 1];
            }
            else if (indexOfCurrentField > 0)
            {
                // Are there fields before the current one we can navigate to?
                navigateField = voiceEntryFields[indexOfCurrentField - 1];
            }
        }

        // Is there a field we can navigate to?
        if (navigateField != null)
        {
            // Set (and use) the field navigated to regardless of a will launch
            // a an additional voice entry panel for that field.
            lastActiveField = currentField;
            activeField = navigateField;
            PrepareForFieldValueInput();
            vibrationProvider.DoubleVibrate();
            return true;
        }

        // Can not navigate.
        vibrationProvider.VibrateFailure();
        return false;
    }

    /// <summary>
    /// Handles navigation commands (any navigation that goes to a different screen or panel).
    /// </summary>
    /// <param name="inputText">Voice input text.</param>
    /// <param name="specialCommandNavigate">Special voice input text that equates with the desired 'navigation'.</param>
    /// <param name="navigateHandler">Delegate for the screen that allows navigation to the desired place.</param>
    /// <param name="errorMessage">Error message to display when the screen navigation fails.</param>
    /// <returns>True when the command was processed as a navigation command; otherwise false.</returns>
    private async Task<bool> HandleNavigationCommand(string inputText, string specialCommandNavigate,
        Func<Task<bool>> navigateHandler, string errorMessage)
    {
        //  No navigation panel: treat as unknown 'special' command so false 
        if (navigateHandler == null)
            return false;

        // Not a previous or next screen navigation command? - Command not processed by this method.
        if (!inputText.Equals(specialCommandNavigate, StringComparison.OrdinalIgnoreCase))
            return false;
            
        try
        {
            // For voice input we don't pass current value as new / active field value. Old value is retained.
            // If for some reason we can't navigate, message and vibrate error.
            if (!await navigateHandler.Invoke())
            {
                adapter.ShowToast(errorMessage);
                vibrationProvider.VibrateFailure();
            }
        }
        catch (Exception ex)
        {
            eventTracker.TrackException(ex);
        }

        // Yes, if we are this far we've handled the 'navigation' command one way or another.
        vibrationProvider.DoubleVibrate();
        return true;
    }

    /// <summary>
    /// Readies the screen for voice control of entering field names.
    /// </summary>
    private void PrepareForFieldNameInput()
    {
        adapter.ClearActiveVoiceEntryField();
        activeField = null;
        hasLaunchedNewScreen = false;
        listeningMode = VoiceEntryListeningMode.ListeningForField;

        // What was the last field populated with voice entry?
        if (lastActiveField != null)
        {
            // Update the screen with the 'last field populated',
            adapter.SetLastActiveVoiceEntryFieldTo(lastActiveField.FieldName);

            // Update the instructions on basic voice commands/usage with the 'correction' command.
            adapter.VoiceEntryInstructions = 
                LocalizableStrings.VoiceEntryListeningForFieldNameX0ToEdit.FormatUsing(specialCommandCorrection);
        }
        else
        {
            // Provide the basic instructions.
            adapter.VoiceEntryInstructions = LocalizableStrings.VoiceEntryListeningForFieldName;
        }
    }

    /// <summary>
    /// Handles identifying a voice enabled field by its spoken name.
    /// </summary>
    /// <param name="inputText">Field input in voice input text format.</param>
    private void HandleFieldNameInput(string inputText)
    {
        // Clean up the captured text for testing; trim surrounding whitespace.
        string cleanedText = inputText.Trim();

        // First attempt to find an exact match for the input text.
        var field = adapter.VoiceEntryEnabledFields.FirstOrDefault(f =>
            f.FieldName.Equals(cleanedText, StringComparison.OrdinalIgnoreCase));

        // If no exact match was found, try to fix it up and find the closest matching field.
        // This is important because field names may not be simple strings, and the speech to text results
        // may not be what the field name actually is.
        if (field == null)
        {
            // Fuzzy matching against the known field names; the result is compared exactly again,
            // so a suggestion that is not a field name still fails.
            cleanedText = fieldNamePostProcessor.ProcessVoiceEntry(cleanedText,
                adapter.VoiceEntryEnabledFields.Select(f => f.FieldName).ToList());

            // Try to find a close match in post filtered text.
            field = adapter.VoiceEntryEnabledFields.FirstOrDefault(f =>
                f.FieldName.Equals(cleanedText, StringComparison.OrdinalIgnoreCase));
        }

        // We have a matching field.
        if (!string.IsNullOrWhiteSpace(field?.FieldName))
        {
            // Enter input mode for the field.
            activeField = field;
            PrepareForFieldValueInput();

            // Vibrate to indicate a successful processing step of the user input.
            vibrationProvider.Vibrate();

            return;
        }
            
        // Modify verbiage if field name is too long.
        string fieldNameDisplay = inputText;
        // Long recognised text is cut to 50 characters plus " ..." for display; a 60-character
        // phrase shows its first 50 characters.
        const int maxChars = 50;
        if (fieldNameDisplay.Length > maxChars)
        {
            fieldNameDisplay = fieldNameDisplay.Substring(0, maxChars) + " ...";
        }

        // Let the user know the field name didn't match anything.
        adapter.VoiceEntryInstructions = LocalizableStrings.VoiceEntryFieldX0NotFound.FormatUsing(fieldNameDisplay);

        // Vibrate to indicate there was an unknown or unmatchedfield name.
        vibrationProvider.VibrateFailure();

        voiceEntryMetrics?.IncrementFieldNameErrorCount();
        // Recorded after the failure so the spoken and the post-processed text can be compared
        // later.
        voiceEntryMetrics?.AddErrorInput(inputText, cleanedText, this.adapter.GetType().Name, this.activeField?.FieldName,
            VoiceEntryMetrics.ErrorInput.InputModes.FieldName);
    }

    /// <summary>
    /// Readies the screen for voice control of the current field.
    /// </summary>
    private void PrepareForFieldValueInput()
    {
        // A field without a name is never activated, so the listening mode stays unchanged.
        if (activeField?.FieldName == null) return;
            
        adapter.ClearActiveVoiceEntryField();
        adapter.ClearLastActiveVoiceEntryField();
        adapter.SetActiveVoiceEntryFieldTo(activeField.FieldName);
        // Recorded so that, if the app is paused while the launched screen is open, RefreshAsync
        // can count the field as completed on return.
        hasLaunchedNewScreen = activeField.LaunchesNewScreen;
        listeningMode = VoiceEntryListeningMode.ListeningForValue;

        // Show basic instructions for voice input.
        if (adapter.VoiceEntryEnabledFields.Count > 1)
        {
            // Prepare for clearning the field.
            adapter.VoiceEntryInstructions = LocalizableStrings.VoiceEntryListeningForValueSayX0ToClear.FormatUsing(specialCommandClear);
        }
        else
        {
            adapter.VoiceEntryInstructions = LocalizableStrings.VoiceEntryListeningForValue;
        }
    }

    /// <summary>
    /// Handles capturing voice input as the value for the active field.
    /// </summary>
    /// <param name="inputText">Field value as spoken voice input converted into text.</param>
    private void HandleFieldValueInput(string inputText)
    {
        // Field is populating now, not launching.
        hasLaunchedNewScreen = false;

        // Handle special case: 'correction' means to clear the active field and return it to value input mode (
        // don't switch back to field name listening).
        if (inputText.Equals(specialCommandCorrection, StringComparison.OrdinalIgnoreCase))
        {
            // Clear the value (not the active field).
            adapter.ClearFieldValueUsingVoiceEntry(activeField.FieldName);
            voiceEntryMetrics?.IncrementCorrectionCommandCount();
            return;
        }

        var fields = adapter.VoiceEntryEnabledFields;
        var index = fields.FindIndex(f => f.FieldName.Equals(activeField?.FieldName, StringComparison.OrdinalIgnoreCase));
        VoiceEntryEnabledField field = null;
        if (index >= 0 && index < fields.Count)
            field = fields[index];

        // Run the text through a parser/post-processor.
        var postProcessedInput =
            fieldValuePostProcessorFactory.GetProcessor(field?.ValidationType ?? default)
                .ProcessVoiceEntry(inputText, field?.KnownValues);

        // A null result means the processor rejected the text; nothing is written to the field.
        if (postProcessedInput == null)
        {
            // Could not properly post process the input for the field value.
            adapter.ShowToast(LocalizableStrings.VoiceEntryInvalidFieldValueX0.FormatUsing(inputText));
            vibrationProvider.VibrateFailure();
            return;
        }

        // Attempt to set the value; expect validation message back.
        var setValueResult = adapter.SetFieldValueFromVoiceEntry(activeField?.FieldName, postProcessedInput);
        if (setValueResult.Message.HasValue())
            adapter.ShowToast(setValueResult.Message);

        // Bail if the value could not be set.
        if (!setValueResult.IsSuccess)
        {
            vibrationProvider.VibrateFailure();
            voiceEntryMetrics?.IncrementFieldValueErrorCount();
            voiceEntryMetrics?.AddErrorInput(inputText, postProcessedInput, this.adapter.GetType().Name,
                this.activeField?.FieldName,
                VoiceEntryMetrics.ErrorInput.InputModes.FieldValue);
            return;
        }

        // Vibrate to indicate a successful processing step of the user input.
        vibrationProvider.Vibrate();

        // Finished processing field value.
        HandleFieldValueInputCompletion();
    }

    /// <summary>
    /// Handles action / transition style tasks when the field value has been completed.
    /// </summary>
    private void HandleFieldValueInputCompletion()
    {
        // Hold on to the field in case corrections are needed.
        lastActiveField = activeField;

        // Done with field value when the screen has only a single voice enabled field.
        if (adapter.VoiceEntryEnabledFields.Count == 1)
        {
            return;
        }

        //  Clear the last active field marker.
        adapter.ClearLastActiveVoiceEntryField();

        // Test if the application is configured to auto advance to the next field; if so, is there a next field to activate.
        VoiceEntryEnabledField nextFieldActive = GetNextFieldToAutoActivate();

        // Found the next field to activate; are we going to auto-activate it?
        if (nextFieldActive != null)
        {
            // Clear the current (that is *last*) active field.
            adapter.ClearActiveVoiceEntryField();

            // Activate the next field when auto-advancing to that field.
            activeField = nextFieldActive;
            PrepareForFieldValueInput();
            vibrationProvider.DoubleVibrate();
            return;
        }

        // Listen for the next field name.
        PrepareForFieldNameInput();
    }

    /// <summary>
    /// Do we auto-advance to the next field after populating a field?
    /// </summary>
    /// <returns>The next voice enabled field (or null if there is not one).</returns>
    private VoiceEntryEnabledField GetNextFieldToAutoActivate()
    {
        if (!preferencesManager.AutoAdvanceToNextFieldVoiceEntry || activeField == null)
            return null;

        var fields = adapter.VoiceEntryEnabledFields;
            
        // Skip to the fields AFTER the current one -- the index of the current one.
        var current = fields.FindIndex(f => f.FieldName.Equals(activeField.FieldName, StringComparison.OrdinalIgnoreCase));

        // Move to remaining fields skipping ALL that are already populated. These fields are likely
        // populated by the backend or configuration.
        var activeFieldNext = fields.Skip(current + 1).FirstOrDefault(f => !adapter.IsFieldPopulated(f.FieldName));

        // Did not find any more unpopulated fields.
        if (activeFieldNext == null)
            return null;

        // Field is free text input style but launches a new screen: do not auto advance; the caller will have
        // to 'activate' the field by name in order to provide any new input for the field.
        if (activeField.IsFreeFormatTextInput && activeFieldNext.LaunchesNewScreen)
            return null;

        // Found the next field to activate.
        return activeFieldNext;
    }

    #endregion // EVENT HANDLERS & DELEGATES

    #region PRIVATE METHODS

    /// <summary>
    /// Returns true if the mic can be activated - the user has granted permission, and we are running in
    /// a state where the app has microphone access.
    /// </summary>
    private bool CanUseVoiceEntry => !preferencesManager.MicrophonePermissionDenied
                                                &&
                                                deviceConfig.IsDeviceVoiceEntryEnabled && capabilities.SupportsVoiceEntry;

    #endregion // PRIVATE METHODS
}
