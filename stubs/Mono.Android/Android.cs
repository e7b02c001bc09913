// Stand-in for the parts of Mono.Android (the Android device's API) that the head calls: the
// activity with its OnCreate, the Activity attribute, Bundle and the resource id manager. There
// is no device here; stubs/Dispositivo plays it.
using System;

namespace Android.OS
{
    public class Bundle
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity
    {
        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
        {
        }

        /// <summary>What Android does when it starts the activity: calls its OnCreate.</summary>
        public void PerformCreate(Android.OS.Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>The generated Resource classes call it; there are no ids to update here.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}
