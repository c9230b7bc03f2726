/// <summary>
/// Holds the chosen lane, side and offset, with -1 meaning nothing chosen, plus a price and sixteen
/// UI images loaded at construction. InitData resets only the selection, while Init also creates
/// the images; destroy frees them.
/// </summary>
public class SelectLaneInfo {
    //선택된 레인
	public int selectLane;
    public int selectSide;
    public int selectOffset;
    //가격
    public int price;
    
    public Image2D[] imgUI = new Image2D[16];
    
    public SelectLaneInfo() {
        Init();
    }
    
    public void InitData(){
        selectLane = -1;
        selectSide = -1;
        selectOffset = -1;
        
        price = 0;
    }
    
	public void Init(){
		selectLane = -1;
        selectSide = -1;
        selectOffset = -1;
        
        price = 0;
        
        string strImgPath = string.Empty;
        for(int i = 0; i < 16; i++) {
            // Slots 14 and 15 both load ui12 rather than their own index.
            if(i == 14) {
                strImgPath = "ui12";
            } else if(i == 15) {
                strImgPath = "ui12";
            } else {
                strImgPath = "ui"+i;
            }
            imgUI[i] = new Image2D(30, strImgPath, false);
        }
	}
	
	public void destroy() {
	    for(int i = 0; i < 16; i++) {
	        if(imgUI[i] != null) {
	            imgUI[i].destroy();
                imgUI[i] = null;
	        }
	    }
	}
}
