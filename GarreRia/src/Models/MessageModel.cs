/*
 * Represents one inbox message shown in a list, with JSON fields for id, subject, status, content
 * and time. Index and Status raise change notifications, and the owning view model supplies
 * DeleteItemCommand and ViewItemCommand.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace GarreRia.Models
{
    public class MessageModel : MvxNotifyPropertyChanged
    {
        /// <summary>
        /// Writing _Index directly skips the change notification, so go through Index when the view
        /// must refresh.
        /// </summary>
        public int _Index { get; set; }

        public int Index
        {
            get { return _Index; }
            set
            {
                _Index = value;
                RaisePropertyChanged(() => Index);
            }
        }

        [JsonProperty("id")] public int Id { get; set; }

        [JsonProperty("subject")] public string Title { get; set; }

        /// <summary>
        /// Deserialization fills _Status, so a loaded status raises no change notification; only
        /// later writes through Status do.
        /// </summary>
        [JsonProperty("status")] public int _Status { get; set; }

        public int Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                RaisePropertyChanged(() => Status);
            }
        }

        [JsonProperty("content")] public string Content { get; set; }

        [JsonProperty("addtime")] public string AddTime { get; set; }

        private ICommand _AndroidDeleteItemCommand;
        public ICommand AndroidDeleteItemCommand
        {
            get
            {
                // Built once on first read, it forwards this message to whatever DeleteItemCommand
                // holds at execution time, so that command may be assigned later.
                return _AndroidDeleteItemCommand ?? (_AndroidDeleteItemCommand = new MvxCommand(() => { DeleteItemCommand?.Execute(this); }));
            }
        }

        public ICommand DeleteItemCommand { get; set; }
        public ICommand ViewItemCommand { get; set; }
    }
}
