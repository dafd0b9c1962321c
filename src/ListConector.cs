/*
 * Reassembles server lists that arrive split across several commands. Enemy and description parts
 * carry a list id "lid" and an index "idx". They are buffered until "num" distinct parts have
 * arrived, and until then the call returns null. Then every part's "data" entries are joined in
 * arrival order and returned. Collection system and snipe parts are buffered until one carries a
 * true "end". Each type keeps its own buffer and state between calls.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One buffered command together with its part index.
/// </summary>
public class StandbyJsonList{
	public IDictionary Json_;
	public long idx_;
}

/// <summary>
/// リストを繋げるクラス
/// </summary>
public class ListConector {
	public enum ConectionType{
		kEnemy,
		kDescription,
		kCollectionSystem,
		kSnipe
	}

	private long enemy_list_id;
	private long description_list_id;
	private List<StandbyJsonList> enemy_standby_list = new List<StandbyJsonList>();
	private List<StandbyJsonList> description_standby_list = new List<StandbyJsonList>();
	private List<StandbyJsonList> collection_system_standby_list = new List<StandbyJsonList>();
	private List<StandbyJsonList> snipe_standby_list = new List<StandbyJsonList>();

	public List<IDictionary> ListConection(IDictionary command, ConectionType type){
		switch(type){
		case ConectionType.kEnemy:
			// The same field is passed by value, for the comparison, and by ref, so the helper can
			// store a new id or reset it to 0.
			return ListConection(command, enemy_standby_list, enemy_list_id, ref enemy_list_id);
		case ConectionType.kDescription:
			return ListConection(command, description_standby_list, description_list_id, ref description_list_id);
		case ConectionType.kCollectionSystem:
			return ListConection(command, collection_system_standby_list);
    case ConectionType.kSnipe:
      return ListConection(command, snipe_standby_list);
		}
		return null;
	}

  private List<IDictionary> ListConection(IDictionary command, List<StandbyJsonList> standby_list, long list_id, ref long list_id_ref)
  {
    // 前回と同じリストIDなら、追加
		if((long)command["lid"] == list_id){
			bool Duplication = false;
			foreach (StandbyJsonList list_ in standby_list) {
				// A part whose idx is already buffered is dropped, so a resent part is not counted
				// twice.
				if ((long)command["idx"] == list_.idx_)
	      {
          Duplication = true;
        }
      }
		  if (Duplication == false)
		  {
        standby_list.Add(new StandbyJsonList());
        standby_list[standby_list.Count - 1].idx_ = (long)command["idx"];
        standby_list[standby_list.Count - 1].Json_ = command;
		  }
			// 違うリストIDなら、置換
		}else{
      // A different list id discards any partial parts of the earlier list before buffering this
      // one.
      list_id_ref = (long)command["lid"];
      standby_list.Clear();
      standby_list.Add(new StandbyJsonList());
		  standby_list[standby_list.Count - 1].idx_ = (long)command["idx"];
		  standby_list[standby_list.Count - 1].Json_ = command;
		}
    // 現在のStandbyリスト数が、コネクト数を超えるとき
		if(standby_list.Count >= (long)command["num"]){
			List<IDictionary> connection_list = new List<IDictionary>();
			foreach(StandbyJsonList list_ in standby_list){
				foreach(IDictionary info in ((IList)list_.Json_["data"])){
					connection_list.Add(info);
				}
			}
		// 現在進行中のリストID破棄
		list_id_ref = 0;
		// リストIDコネクション完了したらClear
		standby_list.Clear();
		return connection_list;
		}
	  return null;
  }

  private List<IDictionary> ListConection(IDictionary command, List<StandbyJsonList> standby_list)
  {
    // Here every command is appended, with no id or duplicate check.
    standby_list.Add(new StandbyJsonList());
    standby_list[standby_list.Count - 1].Json_ = command;

    // A missing or false "end" keeps buffering and returns null.
    if (command["end"] != null && (bool)command["end"])
    {
      List<IDictionary> connection_list = new List<IDictionary>();
      foreach (StandbyJsonList list_ in standby_list)
      {
        foreach (IDictionary info in ((IList)list_.Json_["data"]))
        {
          connection_list.Add(info);
        }
      }
      standby_list.Clear();
      return connection_list;
    }
    return null;
  }
}
