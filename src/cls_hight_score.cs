/*
 * Fetches one page of the online leaderboard as XML and builds a grid of rank, name and score
 * items from it. The GetScores coroutine fills _rows and raises _rows_ready, then Update calls
 * LoadList, which builds the items and clears both. LoadMore moves the page within the page count
 * read from the response and fetches again. On a network error, a message and a reload button
 * appear instead.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Xml;

public class cls_hight_score : MonoBehaviour {

    public GameObject _go_root_grid;
    public GameObject _go_item;
    public string _str_total;
    /// <summary>
    /// Rows of the current page keyed by zero-based position; they are cleared after each build so
    /// the next page's keys do not collide.
    /// </summary>
    public Dictionary<int,TopPlayerData> _rows = new Dictionary<int, TopPlayerData>();
    public int _stt_load = 1;
    public int _total = 1;
    private bool _rows_ready; 
    private GameObject _go_loading;

    /// <summary>
    /// One leaderboard entry, with every field kept as the raw text of its XML element.
    /// </summary>
    public struct TopPlayerData {
        public string _id;
        public string _name;
        public string _score;
        public string _email;
        public string _mark;
        public string _pos;
        
    }
    IEnumerator GetScores(string _url) {

        if ( string.IsNullOrEmpty(_str_total) ) { _str_total = "1"; }
        // The request is skipped once the page number exceeds the stored count.
        if ( _stt_load <= int.Parse(_str_total) ) {
            cls_bg_box_ctrl _cls_bg_box = FindObjectOfType<cls_bg_box_ctrl>();
            WWW hs_get = new WWW (_url);
            yield return hs_get;
            if (hs_get.error != null) {
                _cls_bg_box._go_loading.GetComponent<UILabel>().text = "Internet connection problems! Please check again!";
                _cls_bg_box._go_btn_reload.transform.localScale = Vector3.one;
               
            }
            else {
                _go_loading.GetComponent<UILabel>().text = string.Empty;
                _cls_bg_box._go_btn_reload.transform.localScale = Vector3.zero;
            	_str_total = hs_get.text; 
            	// The total count is the first quoted value after "count=" in the raw response,
            	// e.g. count="65" gives "65".
            	_str_total = hs_get.text.Substring(hs_get.text.IndexOf("count=")).Split('"')[1] ;
            	
                XmlDocument _doc = new XmlDocument() ;
                _doc.XmlResolver = null;
                _doc.LoadXml(hs_get.text);
                TopPlayerData _data = new TopPlayerData();
                // Each child of the document's last node is one entry, whose first six child
                // elements are read in order as id, name, score, email, mark and position.
                XmlNodeList _list = _doc.LastChild.ChildNodes ;
                
                for(int i = 0 ; i < _list.Count ; i++)
                {   
                    XmlNode dataNode = _list[i] ;
                    _data._id = dataNode.ChildNodes[0].InnerText ; 
                    _data._name = dataNode.ChildNodes[1].InnerText ;
                    _data._score = dataNode.ChildNodes[2].InnerText;
                    _data._email = dataNode.ChildNodes[3].InnerText;
                    _data._mark = dataNode.ChildNodes[4].InnerText;
                    _data._pos = dataNode.ChildNodes[5].InnerText;
                    // The struct is copied into the dictionary, so reusing _data for the next row
                    // leaves stored rows unchanged.
                    _rows.Add(i,_data);
                    
                } 
                _rows_ready = true;
            }
        }
        
    }
    void Awake() {
        _go_loading = GameObject.Find("loading") ;
        Load();
    }
    void LoadMore(bool _next = true) {
    	// Pages hold 30 rows, rounded up: a count of 65 gives 3 pages, an exact 60 gives 2.
    	if ( !string.IsNullOrEmpty(_str_total)  ) {_total = (int.Parse(_str_total) + 29) / 30;}
        
        if (_next && _stt_load < _total) {
            _stt_load++;
        }
        if (!_next && _stt_load > 1) {
            _stt_load--;
        }
        
        // Destroy takes effect after the current frame, so childCount stays fixed while the loop
        // runs and every old item is reached.
        if (_go_root_grid.transform.childCount > 0) {
            for (int i = 0; i < _go_root_grid.transform.childCount; i++) {
                if( _go_root_grid.transform.GetChild(i).gameObject) {
                    Destroy( _go_root_grid.transform.GetChild(i).gameObject);
                }
            }
        }
        StartCoroutine (GetScores (cls_public.urlTopPlayer + _stt_load) );
         
    }
    void Load() {
    	
        if (_go_root_grid.transform.childCount > 0) {
            for (int i = 0; i < _go_root_grid.transform.childCount; i++) {
                if( _go_root_grid.transform.GetChild(i).gameObject) {
                    Destroy( _go_root_grid.transform.GetChild(i).gameObject);
                }
            }
        }
        
        StartCoroutine (GetScores (cls_public.urlTopPlayer + _stt_load) );

    }
    
    void LoadList() {
    	
    	for(int i = 0 ; i < _rows.Count ; i++ )
    	{
    		GameObject go = NGUITools.AddChild(_go_root_grid,_go_item);
    		// Ranks continue across pages: on page 2 the first row is named item31 and labelled
    		// 31.
    		go.name = "item" + (i+ 1+ ((_stt_load-1)*30)) ; 
    		if(_stt_load == 1)
    		{
    			 go.GetComponentsInChildren<UILabel>()[0].text = (i+1).ToString();
    		}
    		else 
    		{
    			 go.GetComponentsInChildren<UILabel>()[0].text = ((i+1)+((_stt_load-1)*30)).ToString();
    		}
    		go.GetComponentsInChildren<UILabel>()[2].text = _rows[i]._score;
    		go.GetComponentsInChildren<UILabel>()[1].text =  _rows[i]._name ;
    	}

    	// Clearing the rows and the flag stops Update from rebuilding the same page every frame.
    	_rows.Clear();
    	_rows_ready =false;
    	_go_root_grid.GetComponent<UIGrid>().Reposition();
    	if( GetComponent<SpringPanel>() ) { GetComponent<SpringPanel>().enabled = true; }
    	else{ gameObject.AddComponent<SpringPanel>();}
    	
    }
    void Update() {
    	
    	if(_rows_ready) {LoadList();}
    	
    }
}
