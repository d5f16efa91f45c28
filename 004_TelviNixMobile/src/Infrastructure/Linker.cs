using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace TelviNix.Mobile.Infrastructure
{
    /// <summary>
    /// Roots calendar types so trimming does not remove constructors that globalization reaches
    /// only by reflection.
    /// </summary>
    public static class Linker
    { 

        //There are classes in System.Globalization that need to be linked into the dll otherwise we get exception via reflection while the app is running
        //We cant use the LinkerPleaseInclude attribute while running in Release mode due to a Xamarin bug
        //Keep this method around as it allows the Linker to see code that uses these classes
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(ChineseLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(HebrewCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(HijriCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(JapaneseCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(JapaneseLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(KoreanCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(KoreanLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(PersianCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(TaiwanCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(TaiwanLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(ThaiBuddhistCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicConstructors, typeof(UmAlQuraCalendar))]
        public static void KeepCalendars()
        {
            // The direct constructor calls are a second reference the linker can see; the method
            // must stay public and must not be removed.
            new ChineseLunisolarCalendar();
            new HebrewCalendar();
            new HijriCalendar();
            new JapaneseCalendar();
            new JapaneseLunisolarCalendar();
            new KoreanCalendar();
            new KoreanLunisolarCalendar();
            new PersianCalendar();
            new TaiwanCalendar();
            new TaiwanLunisolarCalendar();
            new ThaiBuddhistCalendar();
            new UmAlQuraCalendar();
        }
    }
}
