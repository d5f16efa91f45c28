/*
 * Builds a Driver input from a user and its custom info records, reading the document number,
 * document type and full name by type id. A null record list is treated as empty.
 */
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

public static class UserMapper
{
    public static Driver ToInput(User user, IEnumerable<CustomInfo>? userCustomInfo)
    {
        var customInfo = userCustomInfo?.ToList() ?? new List<CustomInfo>();

        return new Driver(
            numeroDocumentoIdentidad: customInfo.ValueForTypeId(393),
            nombreCompleto: ResolveDriverName(user, customInfo),
            tipoDocumentoIdentidad: customInfo.ValueForTypeId(394)
        );
    }

    /// <summary>
    /// A non-empty full-name record wins. Otherwise "First Last" is trimmed so a missing part
    /// leaves no stray space, and both missing give "".
    /// </summary>
    private static string? ResolveDriverName(User user, IReadOnlyList<CustomInfo> customInfo)
    {
        var fullName = customInfo.ValueForTypeId(395);
        if (!string.IsNullOrEmpty(fullName))
        {
            return fullName;
        }

        return $"{user.FirstName} {user.LastName}".Trim();
    }
}
