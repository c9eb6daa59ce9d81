/*
 * Fills one leaderboard row's five labels from a score record, formatting position and score as
 * padded numbers and time as hours, minutes and seconds, and can recolour the row as the
 * highlighted one.
 */
using UnityEngine;

public class UILeaderBoardListing : MonoBehaviour {

	public UILabel positionLabel;
	public UILabel nameLabel;
	public UILabel multiplierLabel;
	public UILabel timeLabel;
	public UILabel scoreLabel;
	public UISprite listingFrame;
	public Color highlightText;
	public Color normalText;

	public void UpdateListing (int _position, string _Name, int _multiplier, int _time, int _score) {
		// D9 zero-pads to nine digits, so position 4 shows as 000000004.
		positionLabel.text = _position.ToString("D9");
		nameLabel.text = _Name.ToString();
		multiplierLabel.text = "x " + _multiplier.ToString();
		timeLabel.text = OutputTime(_time);
		scoreLabel.text = _score.ToString("D9");
	}

	public void HighlightEntry()
	{
		listingFrame.spriteName = "UI-SPR_ListFrame01_Selected";
		positionLabel.color = highlightText;
		nameLabel.color = highlightText;
		multiplierLabel.color = highlightText;
		timeLabel.color = highlightText;
		scoreLabel.color = highlightText;
	}

	string OutputTime(int _seconds)
	{
		// Splits seconds into hours, minutes and remainder: 3725 gives 1, 2 and 5, shown as
		// 01:02:05.
		int theHours = _seconds / 3600;
		int theMinutes = (_seconds % 3600) / 60;
		int theSeconds = _seconds - ((theHours * 3600) + (theMinutes * 60));
		return theHours.ToString("D2") + ":" + theMinutes.ToString("D2") + ":" + theSeconds.ToString("D2");
	}

}
