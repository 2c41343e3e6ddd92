/*
 * Holds the title and content text for an alert dialog, both raising change notifications through
 * SetProperty, plus a ConfirmCommand that whoever creates the model assigns; the constructor fills
 * both texts.
 */
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels
{
    public class AlertDialogViewModel : MvxViewModel
    {
        private string _Title;
        public string Title
        {
            get { return _Title; }
            set { this.SetProperty(ref _Title, value); }
        }

        private string _Content;
        public string Content
        {
            get { return _Content; }
            set { this.SetProperty(ref _Content, value); }
        }

        public IMvxCommand ConfirmCommand { get; set; }

        public AlertDialogViewModel(string title, string content)
        {
            Title = title;
            Content = content;
        }
    }
}
