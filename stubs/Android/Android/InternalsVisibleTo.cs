// The AndroidX and services stand-ins run activities, fragments, services and the ANR watchdog on the
// same host, so they see the host's internals, as those libraries rely on the OS underneath them.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AndroidX")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("AndroidServices")]
