<?xml version="1.0" encoding="UTF-8" standalone="no"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:my="http://schemas.microsoft.com/office/infopath/2003/myXSD/2026-12-14T08:00:00" xmlns:xd="http://schemas.microsoft.com/office/infopath/2003" xmlns:xdXDocument="http://schemas.microsoft.com/office/infopath/2003/xslt/xDocument" xmlns:xdFormatting="http://schemas.microsoft.com/office/infopath/2003/xslt/formatting" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance">
	<xsl:output method="html" indent="no"/>
	<xsl:template match="my:myFields">
		<html>
			<head>
				<title>Order Entry</title>
			</head>
			<body>
				<!-- The order header; its controls are bound to the main data source. -->
				<div>Customer: <span class="xdTextBox" hideFocus="1" title="" xd:CtrlId="CTRL1" xd:xctname="PlainText" tabIndex="0" xd:binding="my:customerName" style="WIDTH: 130px">
						<xsl:value-of select="my:customerName"/>
					</span>
				</div>
				<div>Order date: <span class="xdDTText" hideFocus="1" contentEditable="true" xd:CtrlId="CTRL2" xd:xctname="DTPicker_DTText" tabIndex="0" xd:binding="my:orderDate" xd:boundProp="xd:num" style="WIDTH: 100px">
						<xsl:attribute name="xd:num">
							<xsl:value-of select="my:orderDate"/>
						</xsl:attribute>
						<xsl:choose>
							<xsl:when test="function-available('xdFormatting:formatString')">
								<xsl:value-of select="xdFormatting:formatString(my:orderDate,&quot;date&quot;,&quot;dateFormat:Short Date;&quot;)"/>
							</xsl:when>
							<xsl:otherwise>
								<xsl:value-of select="my:orderDate"/>
							</xsl:otherwise>
						</xsl:choose>
					</span>
				</div>
				<div>Code: <span class="xdTextBox" xd:CtrlId="CTRL3" xd:xctname="PlainText" tabIndex="0" xd:binding="@my:orderCode" style="WIDTH: 100px">
						<xsl:value-of select="@my:orderCode"/>
					</span>
				</div>
				<table class="xdRepeatingTable" xd:CtrlId="CTRL4" xd:widgetIndex="0" xd:xctname="RepeatingTable">
					<tbody xd:xctname="RepeatingTable">
						<xsl:for-each select="my:items/my:item">
							<tr>
								<td>
									<span class="xdTextBox" xd:CtrlId="CTRL5" xd:xctname="PlainText" tabIndex="0" xd:binding="my:product" style="WIDTH: 100%">
										<xsl:value-of select="my:product"/>
									</span>
								</td>
							</tr>
						</xsl:for-each>
					</tbody>
				</table>
				<xsl:if test="xdXDocument:GetDOM(&quot;ProductList&quot;)/products/product">
					<div>Catalog: <xsl:value-of select="xdXDocument:GetDOM(&quot;ProductList&quot;)/products/product/@name"/></div>
				</xsl:if>
				<xsl:if test="my:notes != ''">
					<div>Notes given</div>
				</xsl:if>
				<input class="langFont" title="" type="button" value="Submit" xd:CtrlId="CTRL9" xd:xctname="Button" tabIndex="0"/>
			</body>
		</html>
	</xsl:template>
</xsl:stylesheet>
