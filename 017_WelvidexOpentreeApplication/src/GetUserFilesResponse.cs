/*
 * Returns user files in a list that starts empty at construction.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class GetUserFilesResponse
{
    public List<UserFileDto> Files { get; set; } = new List<UserFileDto>();

}
