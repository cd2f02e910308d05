/*
 * Animates the _RodeTransformers vector on the materials of this object's children toward four
 * preset targets on a wall-clock schedule. Each frame the nested Tick runs and drops the actions
 * whose time has passed, and each such action calls chg to start a transition. Update then
 * interpolates from the current value toward the target and writes the result to all collected
 * materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoadTransformer : MonoBehaviour {
    
    public List<Material> matList = new List<Material>();
    private List<Vector4> roadTrans = new List<Vector4>();

    private float del = 1f;
    private bool end = true;

    /// <summary>
    /// Queues 240 actions in rounds of targets 0,1,2,3,0,1, starting 6 s from now and spaced 25 s
    /// apart. act is a struct, so each Add stores a copy. All lambdas share the one curTime
    /// variable, so every transition takes 2.3 s.
    /// </summary>
    void initTickInfo()
    {
        tick.ins = this;
        float curTime=5.3f;
        
        float i = 6;
        float add = 25;
        Tick.action act = new Tick.action();
        
        for (int j = 0; j < 40; j++)
        {
            curTime = 2.3f;
            act.time = DateTime.Now.AddSeconds(i);
            act.doAction = (RoadTransformer ins) =>
            {
                
                ins.chg(0, curTime);
            };
            i += add;
            tick.acts.Add(act);
            
            
            act.time = DateTime.Now.AddSeconds(i);
            act.doAction = (RoadTransformer ins) =>
            {
                ins.chg(1, curTime);
            };
            i += add;
            tick.acts.Add(act);
            
            
            act.time = DateTime.Now.AddSeconds(i);
            act.doAction = (RoadTransformer ins) =>
            {
                ins.chg(2, curTime);
            };
            i += add;
            tick.acts.Add(act);
            
                 
            act.time = DateTime.Now.AddSeconds(i);
             act.doAction = (RoadTransformer ins) =>
             {
                 ins.chg(3, curTime);
             };

            i += add;
            tick.acts.Add(act);
            act.time = DateTime.Now.AddSeconds(i);
            
            act.doAction = (RoadTransformer ins) =>
            {
                ins.chg(0, curTime);
            };
            i += add;
            tick.acts.Add(act);
            
            
            act.time = DateTime.Now.AddSeconds(i);
            act.doAction = (RoadTransformer ins) =>
            {
                ins.chg(1, curTime);
            };
            i += add;
            tick.acts.Add(act);
            
        }
        
        
    }

    private int curStage;
    private float t = 0f;
    private Vector4 from;
    private Vector4 to;

    private Tick tick = new Tick();

    /// <summary>
    /// Times its actions against DateTime.Now, so the schedule follows wall-clock time, not
    /// Time.deltaTime.
    /// </summary>
    class Tick
    {
        public delegate void act(RoadTransformer ins);

        public struct action
        {
            public DateTime time;
            public act doAction;
        }


        public List<action> acts = new List<action>();
        public RoadTransformer ins;

        public void update()
        {
            // The RemoveAll predicate also runs each due action, so due actions fire once, in list
            // order, and are then dropped; if several are due in one frame, the last chg call
            // wins.
            acts.RemoveAll((o) =>
            {
                return check(o);
            });
        }

        private bool check(action a)
        {
            if (DateTime.Now.CompareTo(a.time) > 0)
            {
                a.doAction(ins);
                return true;
            }
            return false;
        }

    }


    void Start () {
	    foreach (Transform VARIABLE in transform) {
            // Every direct child needs a MeshRenderer; sharedMaterial means the vector is set on
            // the material asset, which affects every renderer that uses it.
            Material m =VARIABLE.GetComponent<MeshRenderer>().sharedMaterial;
            
	        m.SetVector("_RodeTransformers",new Vector4(0,0,0,0));
            matList.Add(m);
	    }
	    
        roadTrans.Add(new Vector4(-90,-90,0,0));
	    roadTrans.Add(new Vector4(50,40,0,0));
        roadTrans.Add(new Vector4(-40,-10,0,0));
        roadTrans.Add(new Vector4(40,90,0,0));
        
        initTickInfo();
	    
	}

    void chg(int n,float d)
    {
        end = false;
        del = d;
        t = 0;
        // Starts from the first material's current value, so an interrupted transition continues
        // from where it is; matList must not be empty.
        from = matList[0].GetVector("_RodeTransformers");
        to = roadTrans[n];
    }
	
	void Update ()
	{
        tick.update();
		if (end) {
		    return;
		}
	  t += Time.deltaTime;
      float a = t / del;
      // The value clamps at the target after del seconds; updates stop 5 s after chg, and that
      // frame's value is still written.
      if (t>5)
      {
          end = true;
      }
      Vector4 v = Vector4.Lerp(from, to, Mathf.Clamp(a, 0, 1));
      foreach (var VARIABLE in matList)
	  {
	      VARIABLE.SetVector("_RodeTransformers",v);
	      
	  }
	}
}
