/*
 * Holds one shared Base64 string as a static field for the printing code.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public static class PrintConstants
{
	public static string EmptySignatureBase64 = 
		"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAAAXNSR0IArs4c6QAAAARnQU1B" +
		"AACxjwv8YQUAAAAJcEhZcwAADsMAAA7DAcdvqGQAAAAMSURBVBhXY/j//z8ABf4C/qc1" +
		"gYQAAAAASUVORK5CYII=";
}
