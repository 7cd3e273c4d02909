/*
 * Two-player friend-table view. After base setup, it sets a title from the current game id and
 * switches from the default main node to "Main-2" under settlement, rebinding the room-number and
 * date labels to it.
 */
using PelleVex;
using RenvoVio.BaseCom;
using UnityEngine;


namespace CalneLor
{
  public class GAFriendTableTwoPeopleView : GAFriendTableViewBase
  {
    public GAFriendTableTwoPeopleView(UIAsset asset)
      : base(asset)
    {
    }

    protected override void Func_InitView()
    {
      base.Func_InitView();
      GameId_Type gameIdType = GlobalVar.GetGameIdType(GlobalVar.GAME_ID);
      string str = string.Empty;
      // Game id types not listed leave the title as an empty string.
      switch (gameIdType)
      {
        case GameId_Type.NUMBER_1:
          str = "黄骅麻将";
          break;
        case GameId_Type.NUMBER_18:
          str = "孟村麻将";
          break;
        case GameId_Type.NUMBER_16:
          str = "盐山麻将";
          break;
      }
      this.titleSprite.text = str;
      this.titleSprite.MakePixelPerfect();
      this.main.gameObject.SetActive(false);
      // The old main node is hidden before the field is reassigned, since the field no longer
      // points to it afterwards.
      this.main = this.settlement.transform.Find("Main-2");
      this.main.gameObject.SetActive(true);
      this.roomNumberLabel = this.main.Find("info/room/number").GetComponent<UILabel>();
      this.dateLabel = this.main.Find("info/date").GetComponent<UILabel>();
    }
  }
}
