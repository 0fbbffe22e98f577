/*
 * Lets one component serve many buttons: the button's animation calls AniEndEvent when it
 * finishes, and _num picks which game action runs. Many cases also fire the Close trigger on
 * _animator after acting. Values not listed, such as 64 or anything above 75, do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnAni : MonoBehaviour
{
    public PlayerState _playerState;
    public GoblineShop _goblineShop;
    public Story _story;
    public RenreViaManager _renreViaManager;
    public ClickPannel _clickPannel;
    public ShopManager _shopManager;
    public TapjoyManager _tapjoyManager;
    public ShopBuff _shopBuff;
    public OptionManager _optionManager;
    public StorkMove _storkMove;
    public AdManager _adManager;
    public GameManager _gameManager;
    public PopUpManager _popUpManager;
    public StageManager _stageManager;
    public WarriorUpgrade_OffAddCoin _addCoin;
    public Animator _animator;
    public Button _button;
    public EquipWeapon[] _equipWeapon;
    public WeaponBook[] _weaponBook;
    /// <summary>
    /// Set per button instance and used only to select the branch in AniEndEvent.
    /// </summary>
    public int _num;

    public void AniEndEvent()
    {
        switch (_num)
        {
            // Cases 0 and 1 share the same action.
            case 0:
            case 1:
                _gameManager.ClickMainBtn(0);
                break;
            case 2:
                _gameManager.ClickMoreBtn();
                break;
            case 3:
                _gameManager.ClickMainBtn(5);
                break;
            case 4:
                _renreViaManager.PostboxItem(true);
                break;
            case 5:
                _renreViaManager.ForumThread(true);
                break;
            case 6:
                _gameManager.ClickMainBtn(6);
                break;
            case 7:
                _gameManager.ClickBackBtn();
                break;
            case 8:
                // Case 8 only closes the popup animation.
                _animator.SetTrigger("Close");
                break;
            case 9:
                _stageManager.ClickStart();
                _animator.SetTrigger("Close");
                break;
            case 10:
                _stageManager.ClickDungenBtn();
                break;
            case 11:
                // Cases 11 to 15 open chapters 1 to 5, and cases 62, 66 and 74 open chapters 6, 7
                // and 8.
                _stageManager.ClickChapterBtn(1);
                break;
            case 12:
                _stageManager.ClickChapterBtn(2);
                break;
            case 13:
                _stageManager.ClickChapterBtn(3);
                break;
            case 14:
                _stageManager.ClickChapterBtn(4);
                break;
            case 15:
                _stageManager.ClickChapterBtn(5);
                break;
            case 16:
                _stageManager.ClickStartDungen();
                _animator.SetTrigger("Close");
                break;
            case 17:
                _stageManager.PassCheck();
                _animator.SetTrigger("Close");
                break;
            case 18:
                _adManager.TreasureClickYes(true);
                _animator.SetTrigger("Close");
                // Case 18 is the only case that turns _button back on.
                _button.enabled = true;
                break;
            case 19:
                _storkMove.ClickBtn();
                break;
            case 20:
                // Cases 20 and 21 call the same review method with true and false.
                _optionManager.ClickReviewBtn(true);
                break;
            case 21:
                _optionManager.ClickReviewBtn(false);
                break;
            case 22:
                _optionManager.RequestReview();
                _animator.SetTrigger("Close");
                break;
            case 23:
                _popUpManager.GetRewardAlramPopUp();
                break;
            case 24:
                _optionManager.SetOnAlram();
                _animator.SetTrigger("Close");
                break;
            case 25:
                SDK.ShowAD(ADType.AD_QuitGame);
                break;
            case 26:
                _shopBuff.CheckPrice();
                break;
            case 27:
                _addCoin.ClickGet(false);
                _animator.SetTrigger("Close");
                break;
            case 28:
                _adManager.OffLineClickYes();
                _animator.SetTrigger("Close");
                break;
            case 29:
                _tapjoyManager.OfferWall();
                break;
            case 30:
                // Cases 30 to 36 buy shop items 0 to 6. Cases 56, 58 and 59 buy items 7 to 9, and
                // cases 63, 65, 67, 68 and 75 buy items 10 to 14.
                _shopManager.ClickBuyBtn(0);
                break;
            case 31:
                _shopManager.ClickBuyBtn(1);
                break;
            case 32:
                _shopManager.ClickBuyBtn(2);
                break;
            case 33:
                _shopManager.ClickBuyBtn(3);
                break;
            case 34:
                _shopManager.ClickBuyBtn(4);
                break;
            case 35:
                _shopManager.ClickBuyBtn(5);
                break;
            case 36:
                _shopManager.ClickBuyBtn(6);
                break;
            case 37:
                // The buff-mail path runs only with enough diamonds and the ad buff icon showing;
                // otherwise the purchase goes through CheckPrice.
                if (_gameManager._diamond >= _shopBuff._price && _shopBuff._adBuffIcon.activeInHierarchy)
                {
                    _popUpManager.BuffMailClick(true);
                    _shopBuff._buy.enabled = true;
                }   
                else _shopBuff.CheckPrice();
                break;
            case 38:
                // Option panels 0 and 1 show the back button, and panel 2 hides it.
                _clickPannel.OptionClickPanelBtn(0);
                _clickPannel._backBtn.SetActive(true);
                break;
            case 39:
                _clickPannel.OptionClickPanelBtn(1);
                _clickPannel._backBtn.SetActive(true);
                break;
            case 40:
                _clickPannel.OptionClickPanelBtn(2);
                _clickPannel._backBtn.SetActive(false);
                break;
            case 41:
                // The loading popup shown here is hidden on every branch, either directly or
                // inside the authentication callback.
                _popUpManager._loadingPopUp.SetActive(true);
                if (Social.localUser.authenticated)
                {
                    // The loops cover the first four weapon and book pairs, checking levels 1
                    // through _maxMakeTearLevel inclusive, so a max of 5 checks levels 1 to 5.
                    // Both arrays therefore need at least four entries when _equipWeapon is not
                    // empty.
                    if(_equipWeapon.Length != 0)
                    {
                        for (int i = 1; i < _equipWeapon[0]._maxMakeTearLevel + 1; i++)
                        {
                            _weaponBook[0].CheckAchieveReset(i);
                        }
                        for (int i = 1; i < _equipWeapon[1]._maxMakeTearLevel + 1; i++)
                        {
                            _weaponBook[1].CheckAchieveReset(i);
                        }
                        for (int i = 1; i < _equipWeapon[2]._maxMakeTearLevel + 1; i++)
                        {
                            _weaponBook[2].CheckAchieveReset(i);
                        }
                        for (int i = 1; i < _equipWeapon[3]._maxMakeTearLevel + 1; i++)
                        {
                            _weaponBook[3].CheckAchieveReset(i);
                        }
                    }
                    _popUpManager._loadingPopUp.SetActive(false);
                    Social.ShowAchievementsUI();
                }
                else
                {
                    // Authentication reports through this callback, so the loading popup stays up
                    // until it runs. On failure, fail popup 5 is shown.
                    Social.localUser.Authenticate((bool success) =>
                    {
                        _popUpManager._loadingPopUp.SetActive(false);
                        if (success) Social.ShowAchievementsUI();
                        else _popUpManager.FailPopUp(5);
                    });
                }
                break;
            case 42:
                // Same flow as case 41 but opens the leaderboard, with no achievement resets.
                _popUpManager._loadingPopUp.SetActive(true);
                if (Social.localUser.authenticated)
                {
                    _popUpManager._loadingPopUp.SetActive(false);
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    Social.localUser.Authenticate((bool success) =>
                    {
                        _popUpManager._loadingPopUp.SetActive(false);
                        if (success) Social.ShowLeaderboardUI();
                        else _popUpManager.FailPopUp(5);
                    });
                }
                break;
            case 43:
                // Opens the developer's store page in the system browser.
                Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
                break;
            case 44:
                _renreViaManager.OpenHelp();
                break;
            case 45:
                _popUpManager.LoadPopUp(4);
                break;
            case 46:
                _popUpManager.LoadPopUp(0);
                break;
            case 47:
                // If sign-in fails, _test routes the save to StorageSaveCheck instead of showing
                // fail popup 5.
                if (Social.localUser.authenticated) _renreViaManager.StorageSave();
                else
                {
                    Social.localUser.Authenticate((bool success) =>
                    {
                        if (success) _renreViaManager.StorageSave();
                        else
                        {
                            if (_renreViaManager._test) _renreViaManager.StorageSaveCheck();
                            else _popUpManager.FailPopUp(5);
                        }
                    });
                }
                break;
            case 48:
                _renreViaManager.StorageLoad();
                break;
            case 49:
                // Cases 49 to 51 record first-visit indexes 0, 1 and 2 before opening the matching
                // page.
                _optionManager.CheckFirstVisit(0);
                _renreViaManager.FacebookFanPage();
                break;
            case 50:
                _optionManager.CheckFirstVisit(1);
                _renreViaManager.TwitterFanPage();
                break;
            case 51:
                _optionManager.CheckFirstVisit(2);
                _renreViaManager.OpenForum();
                break;
            case 52:
                _story.OptionStory();
                break;
            case 53:
                _animator.SetTrigger("Close");
                _renreViaManager.ForumThread(false);
                break;
            case 54:
                _animator.SetTrigger("Close");
                // Opens the store listing and then quits the application.
                Application.OpenURL("market://details?id=com.renrevia.mergestar");
                Application.Quit();
                break;
            case 55:
                _renreViaManager.CouponCheck();
                break;
            case 56:
                _shopManager.ClickBuyBtn(7);
                break;
            case 57:
                _renreViaManager.ViewRanking();
                break;
            case 58:
                _shopManager.ClickBuyBtn(8);
                break;
            case 59:
                _shopManager.ClickBuyBtn(9);
                break;
            case 60:
                _goblineShop.ClickBuyItemDia();
                break;
            case 61:
                _goblineShop.ClickBuyItemCoin();
                break;
            case 62:
                _stageManager.ClickChapterBtn(6);
                break;
            case 63:
                _shopManager.ClickBuyBtn(10);
                break;
            case 65:
                _shopManager.ClickBuyBtn(11);
                break;
            case 66:
                _stageManager.ClickChapterBtn(7);
                break;
            case 67:
                _shopManager.ClickBuyBtn(12);
                break;
            case 68:
                _shopManager.ClickBuyBtn(13);
                break;
            case 69:
                _gameManager.ClickMainBtn(9);
                _playerState.OpenCharacterPannel();
                break;
            case 70:
                // Cases 70 and 71 move the selection with true and false respectively.
                _playerState.SelectArrowBtn(true);
                break;
            case 71:
                _playerState.SelectArrowBtn(false);
                break;
            case 72:
                _playerState.SelectWarriorBtn();
                break;
            case 73:
                _gameManager.BuyWarriorBtn(false);
                break;
            case 74:
                _stageManager.ClickChapterBtn(8);
                break;
            case 75:
                _shopManager.ClickBuyBtn(14);
                break;
        }
    }
}
