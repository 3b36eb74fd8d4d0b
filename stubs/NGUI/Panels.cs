// Stand-in for NGUI 2.x panels: UIPanel.AddWidget (nothing to draw, so it does nothing), UIDraggablePanel (type only), UIDragPanelContents.draggablePanel.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public void AddWidget(UIWidget widget)
	{
	}
}

public class UIDraggablePanel : MonoBehaviour
{
}

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;
}
