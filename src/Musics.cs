// Music tracks; each name is a clip under Resources GameMusics/2D/.
public enum Musics
{
    bgm_title,
    bgm_telop
}
