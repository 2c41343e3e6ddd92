/*
 * Contract for showing short toast messages in plain, error, success and network styles.
 */
namespace GarreRia.Services
{
	public interface IDialogService
	{
		void Toast(string message);
		void ToastError(string message);
		void ToastSuccess(string message);
		void ToastInNetwork(string message);
	}
}
