/*
 * Contract for starting crash logging and tagging reports with a user.
 */
namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface ICrashLogger
{
	void Initialize();

	void SetUsername(string email);
}
