//ゲーム画面のボタン(AppButtonManagerと同じ)
public class GameButtonManager : AppButtonManager {
}
