/*
 * Create hands its MbPlantData result to call_back instead of returning it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IMbFactory
{
	void Create( MbObjectData mb_object_data,
				 List<MbConnectionData> mb_connection_data,
				 Action<MbPlantData> call_back );

}
