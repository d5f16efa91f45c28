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
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(ChineseLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(HebrewCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(HijriCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(JapaneseCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(JapaneseLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(KoreanCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(KoreanLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(PersianCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(TaiwanCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(TaiwanLunisolarCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(ThaiBuddhistCalendar))]
        [DynamicDependency(DynamicallyAccessedMemberTypes.Constructors, typeof(UmAlQuraCalendar))]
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
