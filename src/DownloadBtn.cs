using UnityEngine;

public class DownloadBtn : MonoBehaviour {

	// Set by JsonSample.TESTA each time a game card opens.
	public string gameurl;
	public string gamename;

	/// <summary>
	/// Opens the game's store link; no walking or drag check, since walking stays set while the
	/// card is open.
	/// </summary>
	void OnMouseUp () {
		audio.Play();
		GoogleAnalytics.Client.SendEventHit("Azioni utente","Cliccato il download del gioco: "+gamename, string.Empty, 1);
		Application.OpenURL(gameurl);
	}
}
