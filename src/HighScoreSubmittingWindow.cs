/*
 * Uploads the multiplayer game result when opened and fills a progress bar from the HTTP request's
 * upload callbacks. While the window is enabled, it listens for MultiplayerManager's upload-result
 * event; a failed result shows an alert with the error, and closing that alert opens
 * HostMultiplayerWindow. If the manager returns no request, an "Error" alert leads back to the
 * same window. Nothing is sent while the network manager reports busy.
 */
using BestHTTP;
using MiroRix;
using MiroRix.Network;
using MiroRix.UI;
using System.Collections;
using TMPro;
using UnityEngine;

public class HighScoreSubmittingWindow : ProjectRomeWindow
{
    public TextMeshProUGUI progressMessageLbl;
    public SlicedFilledImage progressImg;

    protected override IEnumerator ProcessOpen(WindowParams parameters)
    {
        // The bar is reset before the upload starts, so a reopened window does not show the last
        // upload's fill.
        progressImg.fillAmount = 0f;

        SubmitHighScore();

        yield return base.ProcessOpen(parameters);
    }

    protected override void Enable()
    {
        base.Enable();
        // Subscribed on enable and removed in Disable, so results arrive only while this window is
        // active.
        ResourceSingleton<MultiplayerManager>.Instance.onUploadMultiplayerNewGameResult += InstanceOnonUploadMultiplayerNewGameResult;
    }

    protected override void Disable()
    {
        base.Disable();
        ResourceSingleton<MultiplayerManager>.Instance.onUploadMultiplayerNewGameResult -= InstanceOnonUploadMultiplayerNewGameResult;
    }

    void InstanceOnonUploadMultiplayerNewGameResult(MultiplayerManager.MultiplayerResult obj)
    {
        Debug.LogFormat("Upload MultiplayerResult - obj: {0}", obj.wasSuccessful);

        // A successful result produces no UI action here.
        if (!obj.wasSuccessful)
        {
            WindowManager.instance.OpenWindow<AlertWindow>(new AlertWindowParams { message = obj.error, closeFunc = () =>
            {
                WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
            }});
        }
    }

    void SubmitHighScore()
    {
        // When busy, no request is made and the bar stays at zero.
        if (GameNetworkManager.instance.IsBusy()) return;

        var httpRequest = ResourceSingleton<MultiplayerManager>.Instance.UploadMultiplayerGame(null);

        // A null request means no upload was started, so an alert appears in place of progress.
        if (httpRequest == null)
        {
            WindowManager.instance.OpenWindowOverlay<AlertWindow>(new AlertWindowParams
            {
                title = "Error",
                closeFunc = () =>
                {
                    WindowManager.instance.OpenWindow<HostMultiplayerWindow>();
                }
            });

            return;
        }

        // The progress handler is attached before Send, so no progress callback from the request
        // is missed.
        httpRequest.OnUploadProgress += OnUploadProgress;
        httpRequest.Send();
    }

    void OnUploadProgress(HTTPRequest originalrequest, long uploaded, long uploadlength)
    {
        // The float cast avoids integer division. For example, 2048 of 8192 bytes gives 0.25,
        // where long division would give 0.
        var progress = (float)uploaded / uploadlength;
        progressImg.fillAmount = progress;
    }
}
