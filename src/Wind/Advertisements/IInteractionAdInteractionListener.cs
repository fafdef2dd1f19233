/*
 * Parameterless callbacks for an ad's click, show, dismiss and removal.
 */
namespace Wind.Advertisements
{
    public interface IInteractionAdInteractionListener
    {
        void OnAdClicked();

        void OnAdShow();

        void OnAdDismiss();

        void onAdRemoved();
    }
}
