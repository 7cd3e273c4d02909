/// <summary>
/// One shown group of a seat in a recorded mahjong hand: its kind (1 peng, 2 gang, 3 za,
/// 4 gang za / mofu, 5 zuan, 6 bian), its tiles, the seat it was taken from (-1 none), whether
/// it is concealed or an added gang, and for YanShan the kou state of each tile.
/// </summary>
public class MjVideoShowHand
{
	public int hand_type;

	public string[] cards = new string[0];

	public int from_site = -1;

	public bool is_hidden;

	public bool is_jiagang;

	public int[] koucard_state = new int[4];
}
