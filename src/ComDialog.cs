/*
 * Holds one lazily created ComDialog. On first use it loads the "CommonPop" panel under the first
 * UIRoot, then passes prop requests to that panel's ComDialogWin.
 */
using UnityEngine;

public class ComDialog{
	private GameObject m_pInstance;
	private ComDialogWin m_pWinPanel;
	private static ComDialog _instance ;
	public static ComDialog GetInstance()
	{
		if ( _instance == null )
		{
			_instance = new ComDialog();
		}
		return _instance;
	}

	private void LoadPanel()
	{
		// Once a panel exists, loading is skipped. If loading failed, the next call tries again.
		if( m_pWinPanel != null )
			return ;
		
		GameObject pInstance =  UILoader.GetInstance().resourceLoad ("CommonPop");
		if( pInstance  == null )
			return ;
		pInstance.transform.parent = UIRoot.list [0].transform;
		pInstance.transform.localScale = Vector3.one;
		pInstance.transform.localPosition = Vector3.zero;
		m_pWinPanel = pInstance.GetComponent<ComDialogWin>();
		if( m_pWinPanel == null )
			m_pWinPanel = pInstance.AddComponent<ComDialogWin>();
	}
	/// <summary>
	/// 目前只有体力单个
	/// </summary>
	public void ShowProp(PropData prop, UIEventListener.VoidDelegate OkDoSome = null, UIEventListener.VoidDelegate NoDoSome = null)
	{

		LoadPanel ();
		// If the panel could not be loaded, the request is dropped and neither callback runs.
		if(m_pWinPanel != null)
		m_pWinPanel.ShowProp(prop,OkDoSome,NoDoSome);
	}
}
