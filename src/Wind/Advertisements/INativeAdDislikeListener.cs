/*
 * Reports the dislike prompt: shown, cancelled, or an option chosen.
 */
namespace Wind.Advertisements
{
    public interface INativeAdDislikeListener
    {
        void OnSelected(int position, string value, bool enforce);

        void OnCancel();

        void OnShow();
    }

}
