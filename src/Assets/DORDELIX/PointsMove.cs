/*
 * Moves the object through a list of world positions at a constant speed, optionally looping. Each
 * time it picks the next point, it dispatches DIRECTION_CHANGE with the vector from the old target
 * to the new one. OnEnable copies the positions of _Positions and calls Refresh to set the start,
 * and Update2 then steps toward the current target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using strange.extensions.signal.impl;


namespace Assets.DORDELIX
{
	public class PointsMove : UpdateInEditor
	{
		public List<Vector3> m_positions = new List<Vector3>();
		public bool	_Loop;
		public bool _FistPositionSet;
		public float _Speed;
		public GameObject[] _Positions;

		Vector3 m_TargetPoint;
		int m_Index;
		bool m_Finished = true;
		public int _IndexStart;

		public Signal<Vector3> DIRECTION_CHANGE = new Signal<Vector3>();
		void Refresh(){

			// Nothing starts unless the list holds more entries than _IndexStart; otherwise
			// m_Finished keeps its previous value.
			if(m_positions != null && m_positions.Count > _IndexStart){

				m_Index = _IndexStart;
				m_Finished = false;
                m_TargetPoint = m_positions[_IndexStart];
				// With _FistPositionSet, the object snaps to the start point and heads for the
				// point after it; from the last point Update2 ends the path or wraps it to point 0.
				if(_FistPositionSet && m_positions.Count > 1){
					m_Index = _IndexStart + 1;
					m_TargetPoint = m_positions[Mathf.Min(m_Index, m_positions.Count - 1)];
					transform.position = m_positions[_IndexStart];
				}

			}


		}

		public void Reset(){
			Refresh ();
		}

		void FillPositions(){

			m_positions = _Positions.Select(x=>x.transform.position).ToList();

		}

		public void AddPosition(Vector3 position){
			if (m_positions != null) {
				m_positions.Add(position);
			}
		}

		protected override void OnEnable(){
			base.OnEnable ();
			FillPositions ();
			Refresh ();
		}

		protected override void Update2(){

			if (m_Finished) {
				return;
			}

			transform.position = Vector3.MoveTowards (transform.position, m_TargetPoint, _Speed * GetDeltaTime());

			// A point counts as reached within one world unit. m_Index then names the next target,
			// and past the end it wraps to 0 when looping or marks the path finished.
			if(Vector3.Distance(m_TargetPoint,transform.position) < 1){

                Vector3 LastPosition = m_TargetPoint;

				if(m_Index >= m_positions.Count){

					if(!_Loop){
						m_Finished = true;
						return;
					}

					m_Index = 0;

				}
				m_TargetPoint = m_positions[m_Index];
				DIRECTION_CHANGE.Dispatch (m_TargetPoint - LastPosition);
				m_Index ++;
			}
		
			base.Update2 ();

		}



	}
}
