/*
 * Sends print jobs to a remote HTTP printing API, one public method per endpoint, and hands back
 * whatever text the API returns. Each method builds a NameValueCollection of form fields: the
 * application id from ConfigUtil, a fixed access token, the caller's device id, one copy, and an
 * order id taken from the current time. It then adds a content field plus paper and timeout fields
 * and posts the whole set through CommonUtil.HttpPostData to ConfigUtil.YmApi joined with an
 * endpoint path. The methods share no state and need no call order. The content is either a page
 * address or HTML markup written into the code.
 */
using System;
using System.Collections.Specialized;
using System.Security.Cryptography;
using ELRERIA.MCP.Demo.Util;

namespace ELRERIA.MCP.Demo.SDK
{
    public partial class PrintWay
    {
        /// <summary>
        /// 通过指定mcp_url下的HTML,打印Url内的HTML
        /// </summary>
        public String PrintHtmlUrl(String device_id)
        {
            // The collection holds the form fields of one request. Add appends, so adding a key
            // twice would give it two values instead of replacing the first. device_id goes into
            // device_ids exactly as passed, and nothing here checks it for null or empty.
            NameValueCollection para = new NameValueCollection();
            para.Add("app_id", ConfigUtil.AppId);
            para.Add("access_token", "t123456");
            para.Add("device_ids", device_id);
            para.Add("copies", "1");
            // ToFileTimeUtc yields a Windows file time: a count of 100-nanosecond ticks, written
            // as a decimal integer of about 18 digits. Two calls that read the clock within the
            // same tick get the same cus_orderid.
            para.Add("cus_orderid", DateTime.Now.ToFileTimeUtc().ToString());
            // Here bill_content carries a page address, while PrintHtmlCode and PrintRichHtmlCode
            // put markup in the same field. What the field holds therefore depends on which
            // endpoint the request is posted to.
            para.Add("bill_content", "http://open.cloudprint.example/content/billtemplate/billtest.html");
            // paper_type and time_out go out as strings. Every method in this class sends the same
            // "1" and "600", so changing one of them means editing each method.
            para.Add("paper_type", "1");
            para.Add("time_out", "600");
            // The path begins with "/", so ConfigUtil.YmApi should hold a base address without a
            // trailing slash. A base ending in "/" would produce "//mcp/v2/sys/PrintHtmlUrl".
            String result = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/PrintHtmlUrl", para);
            // The response text is returned unchanged. Nothing here parses it or looks for an
            // error, so callers must read success or failure from it themselves.
            return result;
        }
        /// <summary>
        /// 打印一段文本字符串
        /// </summary>
        public String PrintHtmlCode(String device_id)
        {
            // The fields are built in the same order as in PrintHtmlUrl. Only bill_content
            // differs: it holds inline markup instead of an address.
            NameValueCollection para = new NameValueCollection();
            para.Add("app_id", ConfigUtil.AppId);
            para.Add("access_token", "t123456");
            para.Add("device_ids", device_id);
            para.Add("copies", "1");
            para.Add("cus_orderid", DateTime.Now.ToFileTimeUtc().ToString());
            // The markup is fixed text that does not depend on device_id or any other input. Its
            // lines are joined with "\r\n", and attribute values use single quotes so no escaping
            // is needed inside the C# literals. It also uses style keys such as print-char and
            // print-text and the attributes barCode and qrcode. Browsers do not define these, so
            // how they print is left to whatever renders the job.
            String html = 
            "<html>\r\n" +
            "<head>\r\n" +
            "    <meta http-equiv='Content-Type' content='text/html; charset=utf-8' />\r\n" +
            "</head>\r\n" +
            "<body>\r\n" +
            "        <img style='text-align:center;' src='http://dev-open.cloudprint.example/Content/Upload/logo.png'><!--图片log img-->\r\n" +
            "    <h3 style='font-size:48px;'>给配送</h3> <!--测试48号字体-->\r\n" +
            "    <hr style='print-char:-;'><!--分割线-->\r\n" +
            "    <h3 style='text-align:center;font-size:48px;font-weight:bold;'>外卖单订单</h3><!--48号字体font-size加粗font-weight-->\r\n" +
            "    <hr style='print-char:*;'><!--分割线-->\r\n" +
            "    <p><label>订单编号: </label><label>3012938209762830452</label></p><!--12号字体-->\r\n" +
            "    <p><label style='font-weight:bold;'>送达时间: </label><label style='font-weight:bold;'>立即│大约12:20送达</label></p><!--12号字体加粗-->\r\n" +
            "    <p><label style='font-size:24px;'>用餐人数: </label><label style='font-size:24px;'>1</label></p><!--24号字体倍高字体-->\r\n" +
            "    <p><label style='margin-left:20px;font-size:24px;font-weight:bold;'>备注: </label><label style='font-size:24px;font-weight: bold;'>辣一点 尽快送到 不要放香菜，葱</label></p><!--24号字体倍高字体加粗--><!--距离左边的边距margin-left-->\r\n" +
            "    <!--小票明细-->\r\n" +
            "    <hr style='print-char:*;'><!--分割线-->\r\n" +
            "    <label style='width:40%;font-weight:bold;'>品名</label>\r\n" +
            "    <label style='width:15%;font-weight:bold;text-align:left;'>数量</label>\r\n" +
            "    <label style='width:15%;font-weight:bold;text-align:left;'>口味</label>\r\n" +
            "    <label style='width:15%;font-weight:bold;text-align:left;'>分量</label>    \r\n" +
            "    <label style='width:15%;font-weight:bold;text-align:left;'>单价</label><!--宽度百分比对齐text-align-->\r\n" +
            "        <hr style='print-char:-;print-text:1号篮子;font-weight:bold; '><!--分割线-->\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>苹果</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>20</label>\r\n" +
            "            </p><!--宽度百分比对齐-->\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>蛋炒饭</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>9.8</label>\r\n" +
            "            </p><!--宽度百分比对齐-->\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>土豆片炒肉</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>7.5</label>\r\n" +
            "            </p><!--宽度百分比对齐-->\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>台湾凤梨</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>9.8</label>\r\n" +
            "            </p><!--宽度百分比对齐-->\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>小龙虾</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X2</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>198</label>\r\n" +
            "            </p>\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>小龙虾</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X2</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>198</label>\r\n" +
            "            </p>\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>小鸡炖蘑菇</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X10</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>不辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>98</label>\r\n" +
            "            </p>   \r\n" +
            "\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>蛋炒饭</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>不辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>中份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>10</label>\r\n" +
            "            </p> \r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>羊肉串</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X10</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>无</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>无</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>20</label>\r\n" +
            "            </p> \r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>烤面筋</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X10</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>特辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>无</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>30</label>\r\n" +
            "            </p>             \r\n" +
            "        <hr style='print-char:-;print-text:2号篮子;font-weight:bold; '><!--分割线-->\r\n" +
            "            <p style='line_height:50px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>凤爪</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X10</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>不辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>59</label>\r\n" +
            "            </p>\r\n" +
            "            <p style='line_height:40px;'>\r\n" +
            "                <label style='width:40%;font-weight:bold;'>超级酸辣鱼</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>X1</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>辣</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>大份</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>259</label>\r\n" +
            "            </p><!--宽度百分比对齐-->\r\n" +
            "                        <!--费用明细-->\r\n" +
            "            <hr style='print-char:-;'><!--分割线-->\r\n" +
            "            <p>\r\n" +
            "                <label style='width:85%;font-weight:bold;'>其它费用</label>\r\n" +
            "                <label style='width:15%;font-weight:bold;'>无</label>\r\n" +
            "            </p>\r\n" +
            "            <label style='text-align:center;' barCode=”CODABAR”>A01234567890A</label>\r\n" +
            "                <br />\r\n" +
            "                <label style='text-align:center;' qrcode>http://open.printvendor.example/#/home/prod</label>\r\n" +
            "                <br />\r\n" +
            "                <h3 style='text-align:center;font-size:48px;font-weight:bold;'>=== #1完 ===</h3>\r\n" +
            "</body>\r\n" +
            "</html>";
            // The markup is added as one raw string. No encoding is applied at this point, so any
            // transport encoding happens inside CommonUtil.HttpPostData.
            para.Add("bill_content", html);
            para.Add("paper_type", "1");
            para.Add("time_out", "600");
            // The endpoint path ends in the method's own name, which is the pattern every method
            // in this class follows. Renaming one without the other breaks that link.
            String result = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/PrintHtmlCode", para);
            // Like the other methods, this returns the raw response for the caller to interpret.
            return result;
        }
        /// <summary>
        /// Builds the same request as PrintHtmlCode but with a full HTML document. It also sends
        /// paper_width and paper_height, which the first two methods omit.
        /// </summary>
        public String PrintRichHtmlCode(String device_id)
        {
            // The common fields match the other methods, including a cus_orderid taken from the
            // clock. Two jobs created within one clock tick therefore carry the same id.
            NameValueCollection para = new NameValueCollection();
            para.Add("app_id", ConfigUtil.AppId);
            para.Add("access_token", "t123456");
            para.Add("device_ids", device_id);
            para.Add("copies", "1");
            para.Add("cus_orderid", DateTime.Now.ToFileTimeUtc().ToString());
            // This is a verbatim @"" string, so it starts with the line break that follows the
            // opening quote. Inside it a double quote would have to be doubled, which is why every
            // attribute uses single quotes. The document also has relative stylesheet links and a
            // script block. This method sends them as text and resolves or runs none of them.
            String html = @"
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv='Content-Type' content='text/html; charset=UTF-8'>
    <meta content='telephone=no' name='format-detection'>
    <meta name='apple-mobile-web-app-capable' content='yes'>
    <meta name='apple-mobile-web-app-status-bar-style' content='black'>
    <meta name='viewport' content='width=device-width, initial-scale=1.0, maximum-scale=1.0, user-scalable=0'>
    <title>打印复杂HTML页面demo</title>
    <meta name='keywords' content='打印复杂HTML页面demo'>
    <meta name='description' content='打印复杂HTML页面demo'>
    <link href='/slh/stylesheets/style.css' rel='stylesheet' type='text/css'>
    <link href='/slh/stylesheets/popup.css' type='text/css' rel='stylesheet'>
    <link href='/slh/stylesheets/swiper.min.css' rel='stylesheet' type='text/css'>
    <link href='/slh/stylesheets/layer.css' type='text/css' rel='styleSheet' id='layermcss'>
    <link href='/slh/stylesheets/baguetteBox.min.css' rel='stylesheet' type='text/css'>
	<style type='text/css'>
		td{
			padding:3px;
		}
	</style>
</head>
<body style='padding:10px;font-size:24px'>
		<table width='100%' class='plaintable'>
		<tr>
			<td align='center' style='font-size:45px;'>销售单</td>
		</tr>
	</table>
	<table class='plaintable'>
		<tr>
			<td align='left' width='10%' nowrap>批次:</td>
			<td align='left' width='40%' nowrap>213</td>
			<td align='left' width='10%' nowrap>日期:</td>
			<td align='left' width='40%' nowrap>2018-04-02</td>
		</tr>
		<tr>
			<td align='left'>客户:</td>
			<td align='left'>张三积分:(2)</td>
			<td align='left'>店员:</td>
			<td align='left'>管理员(1000)</td>
		</tr>
			<tr>
				<td></td>
				<td></td>
				<td></td>
				<td></td>
			</tr>
	</table>
	<hr />
	<div>
		合计
		&nbsp;&nbsp;销售：0
		&nbsp;&nbsp;￥0
		&nbsp;&nbsp;总额:0&nbsp;&nbsp;
			折扣：1&nbsp;&nbsp;折后：0 
    </div>
    <hr />
    	<table width='100%' class='plaintable'>
			<tr>
				<td width='15%'>核销批次</td>
				<td width='15%'>发生日期</td>
				<td width='15%'>类型</td>
				<td width='15%'>金额</td>
				<td width='8%'>数量</td>
			</tr>
				<tr>
					<td>211</td>
					<td>2018-07-12</td>
					<td>未付</td>
					<td>-2</td>
					<td>2</td>
				</tr>
				<tr>
					<td>212</td>
					<td>2018-07-12</td>
					<td>未付</td>
					<td>-4</td>
					<td>2</td>
				</tr>
			<tr>
				<td colspan='5'></td>
			</tr>
		</table>
    <hr />
    <div>
	   		<p>
	   			现金：6 &nbsp;&nbsp;
	   		</p>
	   		<p>
			   				本次结余
			   			:0
			   			&nbsp;
		   				累计结余
		   			：99
	   		</p>
	    <hr />
    </div>
   	<div class='plaintable'>
   	</dic>
    <div>
	  打印复杂HTML页面demo
	 	 &nbsp;&nbsp;&nbsp;2018-07-12 10:49:00
    </div>
    	<br />
	    <div style='width:100%;'>
		  	<img src='http://open.cloudprint.example/content/billtemplate/pic/2weima.png' />
		  	<p>本小票二维码</p>
	    </div>
</body>
<script>
    // 数量为0的不显示数量
	var tds = document.getElementsByClassName('numtd');
	for(var i = 0;i< tds.length;i++){
		if(tds[i].innerHTML == '0'){
			tds[i].innerHTML = '';
		}
	}
</script>
</html>";
            // The verbatim document is added as one field value, line breaks and indentation
            // included.
            para.Add("bill_content", html);
            // paper_width 203 and paper_height 140 are sent as given. PrintHtmlToPic and
            // PrintHtmlToGrayPic send the same pair, so a size change has to be repeated in all
            // three methods.
            para.Add("paper_width", "203");
            para.Add("paper_height", "140");
            // paper_type and time_out keep the same values used by every other method here.
            para.Add("paper_type", "1");
            para.Add("time_out", "600");
            // This posts to the PrintRichHtmlCode path. The fields match those of the two picture
            // methods apart from bill_content.
            String result = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/PrintRichHtmlCode", para);
            // The raw response goes back unparsed.
            return result;
        }

        /// <summary>
        /// This sends the same field set as PrintRichHtmlCode, but bill_content is a page address
        /// rather than markup. So it pairs the address style of PrintHtmlUrl with explicit paper
        /// sizes.
        /// </summary>
        public String PrintHtmlToPic(String device_id)
        {
            // The request fields are rebuilt from scratch on every call. Nothing is cached between
            // calls, so consecutive calls share no collection.
            NameValueCollection para = new NameValueCollection();
            para.Add("app_id", ConfigUtil.AppId);
            para.Add("access_token", "t123456");
            para.Add("device_ids", device_id);
            para.Add("copies", "1");
            // The order id again comes from the clock, and two calls in one tick give the same
            // value.
            para.Add("cus_orderid", DateTime.Now.ToFileTimeUtc().ToString());
            // The address is a fixed literal, so every call submits the same page no matter which
            // device it targets.
            para.Add("bill_content", "http://mcp.printvendor.example/billtemplate/testPicture.html");
            // Width 203 and height 140 match the other two sized methods.
            para.Add("paper_width", "203");
            para.Add("paper_height", "140");
            para.Add("paper_type", "1");
            para.Add("time_out", "600");
            // Only this path separates the request from PrintHtmlToGrayPic, because their field
            // sets are identical.
            String result = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/PrintHtmlToPic", para);
            // The response string is returned as is.
            return result;
        }
        
        /// <summary>
        /// This builds a field set identical to PrintHtmlToPic, with the same address, sizes, type
        /// and timeout. Only the endpoint path differs, so any difference in output comes from the
        /// endpoint alone.
        /// </summary>
        public String PrintHtmlToGrayPic(String device_id)
        {
            // A fresh collection per call means a change to these fields here does not affect
            // PrintHtmlToPic. Shared defaults have to be edited in both places.
            NameValueCollection para = new NameValueCollection();
            para.Add("app_id", ConfigUtil.AppId);
            para.Add("access_token", "t123456");
            para.Add("device_ids", device_id);
            para.Add("copies", "1");
            para.Add("cus_orderid", DateTime.Now.ToFileTimeUtc().ToString());
            // This is the same page address as PrintHtmlToPic.
            para.Add("bill_content", "http://mcp.printvendor.example/billtemplate/testPicture.html");
            // The paper width and height repeat the 203 and 140 used above.
            para.Add("paper_width", "203");
            para.Add("paper_height", "140");
            para.Add("paper_type", "1");
            para.Add("time_out", "600");
            // The request posts to the PrintHtmlToGrayPic path under the same ConfigUtil.YmApi
            // base, so the trailing-slash rule noted above applies here too.
            String result = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/PrintHtmlToGrayPic", para);
            // The response text is passed back to the caller without inspection.
            return result;
        }
    }
}
