// Stands in for NGUI's UIScrollBar: a progress bar whose value is the scroll position of a scroll view.
public class UIScrollBar : UIProgressBar
{
}
