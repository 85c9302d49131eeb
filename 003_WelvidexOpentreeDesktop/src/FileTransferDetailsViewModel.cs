/*
 * Exposes a transfer's file name, start time and a swappable summary view model for binding. The
 * input carries the initial name and time, and the view model copies them into its own properties.
 * Later changes go through those setters, each of which raises a property-change notification.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Welvidex.Opentree.Desktop
{
    public class FileTransferDetailsViewModelInput
    {
        /// <summary>
        /// Gets the filename.
        /// </summary>
        public string Filename { get; }

        /// <summary>
        /// Gets or sets the start time of the transfer.
        /// </summary>
        public DateTime StartTime
        {
            get;
            set;
        }

        public FileTransferDetailsViewModelInput(string filename, DateTime startTime)
        {            
            this.Filename = filename;
            this.StartTime = startTime ;
        }
    }

    [IocType]
    [SuppressMessage(
        "Security",
        "CA3075:Insecure DTD processing in XML",
        Justification = "Does not process XML.")]
    internal class FileTransferDetailsViewModel : AbstractViewModel, IFileTransferDetailsViewModel
    {
        private readonly FileTransferDetailsViewModelInput _input;

        public string Filename
        {
            get => _filename;
            set
            {
                _filename = value;
                OnPropertyChanged(nameof(Filename));
            }
        }

        public DateTime StartTime
        {
            get => _startTime;
            set
            {
                _startTime = value;
                OnPropertyChanged(nameof(StartTime));
            }
        }

        /// <summary>
        /// Summary accepts any IViewModel, including null. It notifies on each assignment so a
        /// bound view can switch the content it shows.
        /// </summary>
        public IViewModel Summary
        {
            get => _summaryViewModel;
            set
            {
                _summaryViewModel = value;
                OnPropertyChanged(nameof(Summary));
            }
        }

        private string _filename;

        private DateTime _startTime;

        private IViewModel _summaryViewModel;

        public FileTransferDetailsViewModel(FileTransferDetailsViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Assigning through the properties rather than the backing fields raises change
            // notifications during construction. The input's StartTime has a setter, but later
            // changes to it are not copied here.
            Filename = input.Filename;
            StartTime = input.StartTime;
        }
    }
}
