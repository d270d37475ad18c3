/*
 * Shows one player's dart panel: up to three throw scores for the current turn and a
 * remaining-score label. UpdateState reads the static turn state in DartCtrl. When the panel's
 * color is the player now throwing, it lists the throws made so far and previews the remaining
 * score. Otherwise it shows only that color's stored remaining score and leaves the throw labels
 * blank.
 */
using UnityEngine;

public class UI_DartShootingPlayer : MonoBehaviour {

    // 剩余个数
    public UILabel lLeftNum;

    // 射击之后剩下的
    public UILabel lScore1;
    public UILabel lScore2;
    public UILabel lScore3;

    public void Hide() {

        gameObject.SetActiveRecursively(false);
    }

    // 更改状态
    public void UpdateState(TeamColor color) {

		// 分数设置
        lScore1.text = string.Empty;
        lScore2.text = string.Empty;
        lScore3.text = string.Empty;

        // 分数
        int score = 0;

        // The outer switch picks this panel's team and the inner switch compares it with the
        // player currently throwing.
        switch (color) {

            case TeamColor.Red:

                switch (DartCtrl.currentPlayerColor) {

                    case TeamColor.Red:

                        // 分数
                        if (DartCtrl.currentScoreIndex == 0) {

                            score += DartCtrl.redScore1;

                            lScore1.text = DartCtrl.redScore1.ToString();

                        } else if (DartCtrl.currentScoreIndex == 1) {

                            score += DartCtrl.redScore1;
                            score += DartCtrl.redScore2;

                            lScore1.text = DartCtrl.redScore1.ToString();
                            lScore2.text = DartCtrl.redScore2.ToString();

                        } else if (DartCtrl.currentScoreIndex == 2) {

                            score += DartCtrl.redScore1;
                            score += DartCtrl.redScore2;
                            score += DartCtrl.redScore3;

                            lScore1.text = DartCtrl.redScore1.ToString();
                            lScore2.text = DartCtrl.redScore2.ToString();
                            lScore3.text = DartCtrl.redScore3.ToString();
                        }

                        // Three cases, traced with redLeftScore 40. A throw sum of exactly 40
                        // shows "0". A sum of 39 or more that is not 40, for example 39 or 45,
                        // shows 40 unchanged. A sum of 20 shows "20".
                        if ( DartCtrl.redLeftScore == score) {

                            // 分数刚好减没的时候
                            lLeftNum.text = "0";

                        } else if ( DartCtrl.redLeftScore - 1 <= score) {

                            // 剩余分数会减到负数或者0时
                            lLeftNum.text = DartCtrl.redLeftScore.ToString();

                        } else {

                            // 正常。。继续减
                            lLeftNum.text = (DartCtrl.redLeftScore - score).ToString();

                        }
                        
                        break;


                    // The red panel while blue throws: only red's stored remaining score is shown,
                    // and the throw labels stay empty.
                    case TeamColor.Blue:

                        lLeftNum.text = DartCtrl.redLeftScore.ToString();

                        break;

                }

                break;


            case TeamColor.Blue:

                switch (DartCtrl.currentPlayerColor) {

                    case TeamColor.Red:

                        lLeftNum.text = DartCtrl.blueLeftScore.ToString();

                        break;

                    case TeamColor.Blue:

                        if (DartCtrl.currentScoreIndex == 0) {

                            score += DartCtrl.blueScore1;

                            lScore1.text = DartCtrl.blueScore1.ToString();

                        } else if (DartCtrl.currentScoreIndex == 1) {

                            score += DartCtrl.blueScore1;
                            score += DartCtrl.blueScore2;

                            lScore1.text = DartCtrl.blueScore1.ToString();
                            lScore2.text = DartCtrl.blueScore2.ToString();

                        } else if (DartCtrl.currentScoreIndex == 2) {

                            score += DartCtrl.blueScore1;
                            score += DartCtrl.blueScore2;
                            score += DartCtrl.blueScore3;

                            lScore1.text = DartCtrl.blueScore1.ToString();
                            lScore2.text = DartCtrl.blueScore2.ToString();
                            lScore3.text = DartCtrl.blueScore3.ToString();
                        }

                        // 剩余个数
                        if (DartCtrl.blueLeftScore == score) {

                            // 分数刚好减没的时候
                            lLeftNum.text = "0";

                        } else if (DartCtrl.blueLeftScore - 1 <= score) {

                            // 剩余分数会减到负数或者0时
                            lLeftNum.text = DartCtrl.blueLeftScore.ToString();

                        } else {

                            // 正常。。继续减
                            lLeftNum.text = (DartCtrl.blueLeftScore - score).ToString();
                        }

                        break;

                }

                break;

        }

    }

}
