/*
 * Names a task definition by Guid and lists the selected instances, folders, sets and documents;
 * every list starts null rather than empty.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application;

public class CreateUserTaskRequest
{
    public Guid TaskDefinitionId { get; set; }

    public List<SelectedObjectDto> SelectedInstances { get; set; }
    public List<SelectedObjectDto> SelectedFolders   { get; set; }
    public List<SelectedObjectDto> SelectedSets      { get; set; }
    public List<SelectedObjectDto> SelectedDocuments { get; set; }
}
