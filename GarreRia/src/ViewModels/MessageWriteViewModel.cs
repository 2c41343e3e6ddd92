/*
 * Lets the user write an in-site message with a category, a title and content, and send it. The
 * category list and default choice are fixed in the constructor. CommitCommand checks the
 * category, title and content in that order, with a toast for the first missing one. It then sends
 * a SendMessageMethod through the reset service while IsBusy is set. On a non-null response it
 * clears the fields, shows a success toast and publishes SEND_MESSAGE_SUCCESS.
 */
namespace GarreRia.ViewModels {
	using System.Threading.Tasks;
	using GarreRia.Messages;
	using GarreRia.Methods;
	using GarreRia.Services;
	using MvvmCross.Core.ViewModels;
	using MvvmCross.Plugins.Messenger;
	using System.Collections.Generic;

		public class MessageWriteViewModel : BaseViewModel
	    {

	        private readonly IMvxMessenger _Messenger;
	        private readonly IDialogService _DialogService;
	        private readonly INetworkResetService _ResetService;

	        private bool _IsCommitEnable;
	        private string _Content;

	        private List<Thing> _TypeItems;
	        private Thing _SelectedTypeItem;

	        public IMvxCommand CommitCommand { get; set; }

	        public MessageWriteViewModel (IDialogService dialogService, INetworkResetService resetService, IMvxMessenger messenger)
	        {
	            _IsCommitEnable = true;

	            _TypeItems = new List<Thing>
	            {
	                new Thing("1","存款"),
	                new Thing("2","提款"),
			        new Thing("3","优惠"),
			        new Thing("4","投诉"),
			        new Thing("5","其他"),
		        };
			    // A separate instance with the same values as the first entry, so the message
			    // defaults to the first category.
			    _SelectedTypeItem = new Thing("1", "存款");

	            _Messenger = messenger;
	            _DialogService = dialogService;
	            _ResetService = resetService;

	            CommitCommand = new MvxAsyncCommand (ExecuteCommitCommand);
	        }

	        public bool IsCommitEnable 
            {
	            get { return _IsCommitEnable; }
	            set { SetProperty (ref _IsCommitEnable, value); }
	        }

	        public string Content 
            {
	            get { return _Content; }
	            set { SetProperty (ref _Content, value); }
	        }
	        
	        public List<Thing> TypeItems
	        {
	            get
	            {
	                return _TypeItems;
	            }
	            set
	            {
	                SetProperty(ref _TypeItems, value);
	            }
	        }
	        
	        public Thing SelectedTypeItem
	        {
	            get
	            {
		            return _SelectedTypeItem;
				}
	            set
	            {
					SetProperty(ref _SelectedTypeItem, value);
	            }
	        }

			private async Task ExecuteCommitCommand()
			{
					// Blocks a second send while one is awaiting its response, since IsBusy is set
					// only around the request.
					if (IsBusy)
					{
						return;
					}

					if (_SelectedTypeItem == null)
					{
						_DialogService.Toast("请选择站内信类型!");
						return;
					}

					if (string.IsNullOrEmpty (Title))
					{
						_DialogService.Toast ("请填写站内信的标题!");
						return;
					}

					if (string.IsNullOrEmpty (Content))
					{
						_DialogService.Toast ("请填写站内信的内容!");
						return;
					}

					// For type "1" (存款) and title "abc" the sent title is "[存款]abc".
					var request = new SendMessageMethod
					{
						Title = string.Format("[{0}]{1}",_SelectedTypeItem.Value,Title),
						Content = Content
						
					};

					IsBusy = true;
					var response = await _ResetService.Execute<ResponseBase>(request);
					IsBusy = false;

					// A null response counts as failure: the fields are kept for another try and
					// nothing is published.
					if (response != null)
					{
						Title = string.Empty;
						Content = string.Empty;
						
						_DialogService.ToastSuccess("发送成功！");
						// Other view models subscribed to LocationMessage can react to the sent
						// message.
						_Messenger.Publish (new LocationMessage (this) { MessageType = MessageEnum.SEND_MESSAGE_SUCCESS });
				}
			}
		}
}
