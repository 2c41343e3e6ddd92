/*
 * Holds the title, content and button caption shown for one inbox message; Reset fills the title
 * and content and sets the button to a fixed close caption, each change raising a property
 * notification through SetProperty.
 */
using MvvmCross.Core.ViewModels;

namespace GarreRia.ViewModels 
{
	public class MessageInboxDetailViewModel : MvxViewModel 
    {
        private string _Title;
        private string _Content;
		private string _ButtonText;

		public string Title 
        {
			get { return _Title; }
			set { SetProperty (ref _Title, value); }
		}
        
		public string Content 
        {
			get { return _Content; }
			set { SetProperty (ref _Content, value); }
		}
        
		public string ButtonText 
        {
			get { return _ButtonText; }
			set { SetProperty (ref _ButtonText, value); }
		}

        public void Reset (string title, string content)
        {
            ButtonText = "关闭";

            Title = title;
            Content = content;
        }
	}
}
