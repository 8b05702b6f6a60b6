<?xml version="1.0" encoding="UTF-8" standalone="no"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:my="http://schemas.microsoft.com/office/infopath/2003/myXSD/2026-12-14T08:00:00" xmlns:xd="http://schemas.microsoft.com/office/infopath/2003" xmlns:xdXDocument="http://schemas.microsoft.com/office/infopath/2003/xslt/xDocument" xmlns:xdFormatting="http://schemas.microsoft.com/office/infopath/2003/xslt/formatting" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
	<xsl:output method="html" indent="no"/>
	<xsl:template match="my:myFields">
		<html>
			<head>
				<title>Summary</title>
			</head>
			<body>
				<div>Customer: <span class="xdTextBox" xd:CtrlId="CTRL11" xd:xctname="PlainText" tabIndex="0" xd:binding="my:customerName" style="WIDTH: 130px">
						<xsl:value-of select="my:customerName"/>
					</span>
				</div>
				<div>Priority: <select class="xdComboBox xdBehavior_Select" size="1" xd:CtrlId="CTRL12" xd:xctname="DropDown" tabIndex="0" xd:binding="my:shipping/my:priority">
						<option value="Normal">Normal</option>
						<option value="Urgent">Urgent</option>
					</select>
				</div>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
