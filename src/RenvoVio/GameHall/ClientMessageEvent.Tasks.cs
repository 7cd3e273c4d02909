using RenvoVio.BaseCom;
using PelleVex;

namespace RenvoVio.GameHall
{
    /// <summary>
    /// The table's challenge task events (GameClient keeps the task, GetLpRenWu, before each).
    /// </summary>
    public partial class ClientMessageEvent
    {
        /// <summary>
        /// act 0: a task is offered (its start panel shows); 1: the answer to starting one
        /// (err 0 started, 2 no tickets, 4 not enough beans); 4: a hand was counted into it.
        /// </summary>
        public void On_LpRenWu(int act, int err)
        {
            if (act == 0)
                GameFacade.Instance.SendNotification("opencheckchallengtask", GameClient.GetLpRenWu());
            else if (act == 4)
                GameFacade.Instance.SendNotification(GAChallengTaskMediator.UPDATETASKBAR);
            else
                GameFacade.Instance.SendNotification(GAChallengTaskMediator.ONLPRENWUCLICK, new ChallengCallBackInfo(act, err, string.Empty));
        }
    }
}
