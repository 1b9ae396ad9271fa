/*
 * Backs a popup that asks for the fidelity card password before sending edited personal data to
 * the account-modification endpoint. The constructor keeps the edited data, and each change to the
 * password re-evaluates whether validation may run. Validation posts the payload, then closes the
 * popup and raises ConfirmPasswordResult, so the listener learns whether the server replied.
 * Closing without validating raises the same event with no response.
 */
using System;
using System.Threading.Tasks;
using Bill.Core;
using Bill.Data;
using Bill.Models.Compte;
using Bill.Models.Services;
using Bill.Services;
using Bill.Services.Http;
using Bill.Services.Statistics;
using Bill.Utils.Helpers;
using Xamarin.Forms;

namespace Bill.UI.Compte.ModifyPersonalData
{
public class VerifyPasswordModifyPersonalDataViewModel : PageViewModelBase
{
	private readonly AccountPersonalData _newAccountPersonalData;

	public event EventHandler<VerifyPasswordEventArgs> ConfirmPasswordResult;

	private string _fidelityCardPassword;
	public string FidelityCardPassword
	{
		get => _fidelityCardPassword;
		set
		{
			SetDataBoundProperty(ref _fidelityCardPassword, value);
			// Refreshes the command's enabled state on every edit, so the button follows
			// CanValidateModification as the user types.
			ValidationCommand.ChangeCanExecute();
		}
	}

	public string Title => TextResources.Compte_VerificationCode_Titre;
	public CommandAsync ClosePopupCommand => new CommandAsync(ClosePopupAsync);
	public Command ValidationCommand { get; private set; }

	public VerifyPasswordModifyPersonalDataViewModel(AccountPersonalData newAccountPersonalData) : base(StatisticsInfo.Modules.None, BatchProxyService.TrackView.None)
	{
		_newAccountPersonalData = newAccountPersonalData;
		ValidationCommand = new CommandAsync(ValidationModificationAsync, CanValidateModification);
	}

	private async Task ValidationModificationAsync()
	{
		if (!IsNetworkConnected)
		{
			MessageHelper.DisplayError(TextResources.Commun_PopUp_Oups, TextResources.Commun_PasDeConnexion_Description);
			return;
		}
		var serverResponse = default(GenericResponse);
		var serverHasResponded = false;
		try
		{
			IsLoading = true;
			var payload = new ModifyAccountPersonalDataPayload(_newAccountPersonalData, App.AppContext.FidelityCardNumber, FidelityCardPassword);
			if (payload.PostalCode != null)
				payload.PostalCode = _newAccountPersonalData.PostalCode.Trim();
			serverResponse = await DependencyService.Get<HttpService>().Post<GenericResponse>(ServiceDescriptor.MON_COMPTE_MODIFIER_INFORMATIONS, payload);
			serverHasResponded = true;
		}
		finally
		{
			// This block runs even when the post throws. The popup still closes and the listener
			// gets ServerHasResponded false, and the exception propagates afterwards.
			ThreadHelper.InvokeOnUIThread(() => { IsLoading = false; });
			await NavigationService.PopPopupAsync();
			ConfirmPasswordResult?.Invoke(this, new VerifyPasswordEventArgs { ServerResponse = serverResponse, ServerHasResponded = serverHasResponded });
		}
	}

	private async Task ClosePopupAsync()
	{
		await NavigationService.PopPopupAsync();
		ConfirmPasswordResult?.Invoke(this, new VerifyPasswordEventArgs { ServerResponse = null, ServerHasResponded = false });
	}

	/// <summary>
	/// Requires exactly four characters that are not all whitespace. For example, "1234" enables
	/// validation, while "123" or four spaces do not.
	/// </summary>
	private bool CanValidateModification() => !string.IsNullOrWhiteSpace(FidelityCardPassword) && FidelityCardPassword.Length == 4;
}
}
