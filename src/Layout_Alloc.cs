/*
 * Lets the player spread free status points over five stats before committing them. Awake sizes
 * the pending-point array from the add buttons and binds each add and sub button to its index. Set
 * loads the free count from PlayerManager and clears pending values. The add and sub handlers move
 * one point at a time between the free pool and a stat, then fire the refresh and allocation
 * callbacks. Enter pushes all five values to PlayerManager, records which stats got points and
 * fires the effect callback.
 */
using UnityEngine;
using System.Collections.Generic;
using CommonLib;
using System;

public class Layout_Alloc : MonoBehaviour
{

	public UILabel label_free_point;

	public UIButton[] array_button_add;
	public UIButton[] array_button_sub;

	public UILabel[] array_label_point;

	/// <summary>
	/// Index order matches array_alloc_point and the AllocStatus calls in Enter; _Max equals the
	/// stat count, five.
	/// </summary>
	public enum Status
	{
		Atk = 0,
		Def = 1,
		Mat = 2,
		Mdf = 3,
		Spd = 4,
		_Max,
	}

    public Action act_fx;
    public Action act_refresh;
    public Action<bool> act_alloc;
    /// <summary>
    /// Indices of the stats that received at least one point in the last Enter, rebuilt there
    /// before act_fx is called.
    /// </summary>
    public List<int> list_adds;

    int[] array_alloc_point;

    public int[] ArrayAlloc {
        get {
            return array_alloc_point;
        }
    }

    /// <summary>
    /// Between Set and Enter, this value plus the sum of array_alloc_point stays equal to the count
    /// loaded in Set.
    /// </summary>
    int point;

	public void Set()
	{
        point = PlayerManager.BaseStatus.status_point_free;
		label_free_point.text = point.ToString();
		for( int i = 0; i < array_alloc_point.Length ; i++ )
		{
			array_alloc_point[i] = 0;
			array_label_point[i].text = array_alloc_point[i].ToString();
		}
	}

	public void OnClickAdd( int _idx )
	{
		// With no free points left, the tap changes no values, but the labels are rewritten and
		// both callbacks still run.
		if( point > 0 )
		{
			array_alloc_point[_idx]++;

			point--;
		}

		label_free_point.text = point.ToString();
		array_label_point[_idx].text = array_alloc_point[_idx].ToString();
        if (act_refresh != null)
            act_refresh();

        if (act_alloc != null)
        {
            // act_alloc gets true while any stat holds a pending point: pending {0,2,0,0,0} gives
            // true, all zeros gives false.
            bool _is_alloc = false;
            for(int i = 0; i < array_alloc_point.Length; i++)
            {
                if(array_alloc_point[i] > 0)
                {
                    _is_alloc = true;
                    break;
                }
            }
            act_alloc(_is_alloc);
        }   
	}

	public void OnClickSub( int _idx )
	{
		if( array_alloc_point[_idx] > 0 )
		{
			array_alloc_point[_idx]--;

			point++;
		}

		label_free_point.text = point.ToString();
		array_label_point[_idx].text = array_alloc_point[_idx].ToString();
        if (act_refresh != null)
            act_refresh();

        if (act_alloc != null)
        {
            bool _is_alloc = false;
            for (int i = 0; i < array_alloc_point.Length; i++)
            {
                if (array_alloc_point[i] > 0)
                {
                    _is_alloc = true;
                    break;
                }
            }
            act_alloc(_is_alloc);
        }
    }

	public void Enter()
	{
		// Indices 0 to 4 are fixed to Atk, Def, Mat, Mdf and Spd here, so the arrays need at least
		// five entries.
		Singleton<PlayerManager>.Instance.AllocStatus( Status_Base.Type.Atk, array_alloc_point[0] );
		Singleton<PlayerManager>.Instance.AllocStatus( Status_Base.Type.Def, array_alloc_point[1] );
		Singleton<PlayerManager>.Instance.AllocStatus( Status_Base.Type.Mat, array_alloc_point[2] );
		Singleton<PlayerManager>.Instance.AllocStatus( Status_Base.Type.Mdf, array_alloc_point[3] );
		Singleton<PlayerManager>.Instance.AllocStatus( Status_Base.Type.Spd, array_alloc_point[4] );

        list_adds.Clear();
        for( int i = 0; i < array_alloc_point.Length ; i++ )
		{
            if(array_alloc_point[i] > 0)
                list_adds.Add(i);

            array_alloc_point[i] = 0;
			array_label_point[i].text = array_alloc_point[i].ToString();
		}

        if (act_fx != null)
            act_fx();
	}

	private void Awake()
	{
        list_adds = new List<int>();

		// Length follows the add buttons, so the sub buttons and point labels need at least as
		// many entries.
		array_alloc_point = new int[array_button_add.Length];
		for( int i = 0; i < array_button_add.Length ; i++ )
		{
			// EventDelegate binds the method by name and stores i in its first parameter, so each
			// button calls OnClickAdd or OnClickSub with its own index; Set replaces the button's
			// existing onClick list.
			EventDelegate add = new EventDelegate(this, "OnClickAdd");
			var p_add = add.parameters[0];
			p_add.value = i;
			EventDelegate.Set(array_button_add[i].onClick, add);

			EventDelegate sub = new EventDelegate(this, "OnClickSub");
			var p_sub = sub.parameters[0];
			p_sub.value = i;
			EventDelegate.Set(array_button_sub[i].onClick, sub);
		}
	}

    
}
