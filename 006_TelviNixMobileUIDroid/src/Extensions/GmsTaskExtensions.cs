using Android.Gms.Tasks;

namespace TelviNix.Mobile.UI.Droid.Extensions
{
    public static class GmsTaskExtensions
    {
        /// <summary>
        /// Awaits a Play services task: its result, or its failure as the exception.
        /// </summary>
        public static System.Threading.Tasks.Task<Java.Lang.Object> ToAwaitableTask(this Android.Gms.Tasks.Task task)
        {
            var completion = new TaskCompletionSource<Java.Lang.Object>();
            task.AddOnCompleteListener(new CompleteListener(completion));
            return completion.Task;
        }

        private class CompleteListener : Java.Lang.Object, IOnCompleteListener
        {
            private readonly TaskCompletionSource<Java.Lang.Object> completion;

            public CompleteListener(TaskCompletionSource<Java.Lang.Object> completion)
            {
                this.completion = completion;
            }

            public void OnComplete(Android.Gms.Tasks.Task task)
            {
                if (task.IsSuccessful)
                {
                    completion.TrySetResult(task.Result);
                }
                else
                {
                    completion.TrySetException(task.Exception);
                }
            }
        }
    }
}
